/*
 * Constructors for the workspace recorder's async closures. Each one stores its arguments into
 * fields and does nothing else: it makes no checks and no calls, and it starts no async. A stored
 * FSharpAsync therefore runs only when the closure later binds it. Nearly all take the recorder
 * first, but ResolveAlPackageCachePath and WriteCachePathAttributes take it later. Several classes
 * share identical signatures, so positional arguments must follow each class's own order.
 */
using System;
using System.Collections.Generic;
using App.PackageCacheMessages;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using Vallavan.Workspace.Recorder;
using System.Collections;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using Microsoft.FSharp.Collections;
using System.Threading;
using System.IO;
using Vallavan.Basis;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using static Microsoft.FSharp.Core.Operators;
using static Vallavan.Workspace.Recorder.WorkspaceRecorderUtils;
using static Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions;
// Constructors of closures that are built with arguments but had none: each takes the
// closure's fields in the order they are declared.

namespace PackageCacheAsync
{
    internal static partial class RecorderAsyncClosures
    {
        internal sealed partial class ActionThenEndStep
        {
        /// <summary>
        /// The unit async is only held here; invoking the closure decides when it runs.
        /// </summary>
        internal ActionThenEndStep(WorkspaceRecorder @this, FSharpAsync<Microsoft.FSharp.Core.Unit> action)
        {
            this.@this = @this;
            this.action = action;
        }
        }

        internal sealed partial class AwaitFileEntry
        {
        /// <summary>
        /// directoryKind is a struct value option, so the closure keeps its own copy. computation
        /// yields the file entry and is not started here.
        /// </summary>
        internal AwaitFileEntry(Vallavan.Workspace.Recorder.WorkspaceRecorder @this, Vallavan.Workspace.Recorder.DirectoryContext context, Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Workspace.Recorder.WorkspaceRecorderFileKind> directoryKind, Vallavan.FileSystem.FilePath filePath, Vallavan.Workspace.Recorder.WorkspaceRecorderFileKind fileKind, Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.Recorder.WorkspaceRecorderFileEntry> computation)
        {
            this.@this = @this;
            this.context = context;
            this.directoryKind = directoryKind;
            this.filePath = filePath;
            this.fileKind = fileKind;
            this.computation = computation;
        }
        }

        internal sealed partial class BindUserSettingsFileEntry
        {
        /// <summary>
        /// Holds the settings alongside an unstarted async that yields a file entry.
        /// </summary>
        internal BindUserSettingsFileEntry(WorkspaceRecorder @this, VsCodeSettings settings, FSharpAsync<WorkspaceRecorderFileEntry> computation)
        {
            this.@this = @this;
            this.settings = settings;
            this.computation = computation;
        }
        }

        internal sealed partial class DirectoryScanAsync
        {
        /// <summary>
        /// directoryContainsAppJson is stored as passed; nothing here inspects the directory.
        /// </summary>
        internal DirectoryScanAsync(WorkspaceRecorder @this, FilePath directoryPath, DirectoryContext context, bool directoryContainsAppJson)
        {
            this.@this = @this;
            this.directoryPath = directoryPath;
            this.context = context;
            this.directoryContainsAppJson = directoryContainsAppJson;
        }
        }

        internal sealed partial class DirectoryWriteAsync
        {
        /// <summary>
        /// Takes the same recorder, path and context triple as ScanDirectoryStep,
        /// ScanDirectoryTraced, ScanDirectoryTraced2 and WriteDirectoryAttribute; only the class
        /// differs.
        /// </summary>
        internal DirectoryWriteAsync(WorkspaceRecorder @this, FilePath directoryPath, DirectoryContext context)
        {
            this.@this = @this;
            this.directoryPath = directoryPath;
            this.context = context;
        }
        }

        internal sealed partial class ReadFileEntryStep
        {
        /// <summary>
        /// Same first three parameters as AwaitFileEntry and RecordFileEntryHandler, without a file
        /// path or kind.
        /// </summary>
        internal ReadFileEntryStep(WorkspaceRecorder @this, DirectoryContext context, FSharpValueOption<WorkspaceRecorderFileKind> directoryKind)
        {
            this.@this = @this;
            this.context = context;
            this.directoryKind = directoryKind;
        }
        }

        internal sealed partial class ReadUserSettingsFile
        {
        /// <summary>
        /// The recorder-and-settings pair here is also what UserSettingsElementWorkflow and the
        /// three WriteUserSettings closures take.
        /// </summary>
        internal ReadUserSettingsFile(WorkspaceRecorder @this, VsCodeSettings settings)
        {
            this.@this = @this;
            this.settings = settings;
        }
        }

        internal sealed partial class RecordFileEntryHandler
        {
        /// <summary>
        /// Same first five parameters, in the same order, as AwaitFileEntry, minus its computation.
        /// </summary>
        internal RecordFileEntryHandler(Vallavan.Workspace.Recorder.WorkspaceRecorder @this, Vallavan.Workspace.Recorder.DirectoryContext context, Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Workspace.Recorder.WorkspaceRecorderFileKind> directoryKind, Vallavan.FileSystem.FilePath filePath, Vallavan.Workspace.Recorder.WorkspaceRecorderFileKind fileKind)
        {
            this.@this = @this;
            this.context = context;
            this.directoryKind = directoryKind;
            this.filePath = filePath;
            this.fileKind = fileKind;
        }
        }

        internal sealed partial class RedactionEventWriter
        {
        /// <summary>
        /// Keeps one redaction event together with the recorder.
        /// </summary>
        internal RedactionEventWriter(WorkspaceRecorder @this, WorkspaceRecorderRedaction.RedactionEvent ev)
        {
            this.@this = @this;
            this.ev = ev;
        }
        }

        internal sealed partial class ResolveAlPackageCachePath
        {
        /// <summary>
        /// Here the recorder comes last, after context, filePath, source and the contextual cache
        /// path string, because field order sets the parameter order.
        /// </summary>
        internal ResolveAlPackageCachePath(Vallavan.Workspace.Recorder.DirectoryContext context, Vallavan.FileSystem.FilePath filePath, Vallavan.FileSystem.FilePath source, string contextualPackageCachePath, Vallavan.Workspace.Recorder.WorkspaceRecorder @this)
        {
            this.context = context;
            this.filePath = filePath;
            this.source = source;
            this.contextualPackageCachePath = contextualPackageCachePath;
            this.@this = @this;
        }
        }

        internal sealed partial class ScanAlPackageCachePaths
        {
        /// <summary>
        /// filePath and source are both FilePath, so swapping them still compiles; keep them in
        /// this order.
        /// </summary>
        internal ScanAlPackageCachePaths(Vallavan.Workspace.Recorder.WorkspaceRecorder @this, Vallavan.Workspace.Recorder.DirectoryContext context, Vallavan.FileSystem.FilePath filePath, Vallavan.FileSystem.FilePath source, Vallavan.Workspace.AlPackageCachePathSetting setting)
        {
            this.@this = @this;
            this.context = context;
            this.filePath = filePath;
            this.source = source;
            this.setting = setting;
        }
        }

        internal sealed partial class ScanCachePathStep
        {
        /// <summary>
        /// Same parameters as ScanAlPackageCachePaths without the setting.
        /// </summary>
        internal ScanCachePathStep(Vallavan.Workspace.Recorder.WorkspaceRecorder @this, Vallavan.Workspace.Recorder.DirectoryContext context, Vallavan.FileSystem.FilePath filePath, Vallavan.FileSystem.FilePath source)
        {
            this.@this = @this;
            this.context = context;
            this.filePath = filePath;
            this.source = source;
        }
        }

        internal sealed partial class ScanDirectoryStep
        {
        /// <summary>
        /// Holds a directory path and the context it goes with.
        /// </summary>
        internal ScanDirectoryStep(WorkspaceRecorder @this, FilePath directoryPath, DirectoryContext context)
        {
            this.@this = @this;
            this.directoryPath = directoryPath;
            this.context = context;
        }
        }

        internal sealed partial class ScanDirectoryTraced
        {
        /// <summary>
        /// Identical signature to ScanDirectoryStep; the arguments are stored unchanged.
        /// </summary>
        internal ScanDirectoryTraced(WorkspaceRecorder @this, FilePath directoryPath, DirectoryContext context)
        {
            this.@this = @this;
            this.directoryPath = directoryPath;
            this.context = context;
        }
        }

        internal sealed partial class ScanDirectoryTraced2
        {
        /// <summary>
        /// Identical signature to ScanDirectoryTraced; the two differ only in class.
        /// </summary>
        internal ScanDirectoryTraced2(WorkspaceRecorder @this, FilePath directoryPath, DirectoryContext context)
        {
            this.@this = @this;
            this.directoryPath = directoryPath;
            this.context = context;
        }
        }

        internal sealed partial class SettingsBindContinuation
        {
        /// <summary>
        /// computation yields VsCodeSettings and is only stored here, not awaited.
        /// </summary>
        internal SettingsBindContinuation(WorkspaceRecorder @this, DirectoryContext context, FilePath filePath, FSharpAsync<VsCodeSettings> computation)
        {
            this.@this = @this;
            this.context = context;
            this.filePath = filePath;
            this.computation = computation;
        }
        }

        internal sealed partial class SettingsCachePathContinuation
        {
        /// <summary>
        /// Same recorder, context and path as SettingsBindContinuation, without the settings
        /// computation.
        /// </summary>
        internal SettingsCachePathContinuation(Vallavan.Workspace.Recorder.WorkspaceRecorder @this, Vallavan.Workspace.Recorder.DirectoryContext context, Vallavan.FileSystem.FilePath filePath)
        {
            this.@this = @this;
            this.context = context;
            this.filePath = filePath;
        }
        }

        internal sealed partial class SettingsLoader
        {
        /// <summary>
        /// Captures only the recorder.
        /// </summary>
        internal SettingsLoader(WorkspaceRecorder @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class SubdirectoryScanner
        {
        /// <summary>
        /// The context is stored under the name subcontext; the caller decides which context that
        /// is.
        /// </summary>
        internal SubdirectoryScanner(WorkspaceRecorder @this, DirectoryContext subcontext)
        {
            this.@this = @this;
            this.subcontext = subcontext;
        }
        }

        internal sealed partial class TryWithRecorderErrors
        {
        /// <summary>
        /// Wraps an unstarted unit async; running it is left to the closure's Invoke.
        /// </summary>
        internal TryWithRecorderErrors(WorkspaceRecorder @this, FSharpAsync<Unit> computation)
        {
            this.@this = @this;
            this.computation = computation;
        }
        }

        internal sealed partial class UserSettingsElementWorkflow
        {
        /// <summary>
        /// Same recorder-and-settings pair as ReadUserSettingsFile.
        /// </summary>
        internal UserSettingsElementWorkflow(WorkspaceRecorder @this, VsCodeSettings settings)
        {
            this.@this = @this;
            this.settings = settings;
        }
        }

        internal sealed partial class WriteCachePathAttributes
        {
        /// <summary>
        /// The recorder is fourth here. Context, source and the contextual cache path keep their
        /// relative order from ResolveAlPackageCachePath, with the resolved path appended last.
        /// </summary>
        internal WriteCachePathAttributes(Vallavan.Workspace.Recorder.DirectoryContext context, Vallavan.FileSystem.FilePath source, string contextualPackageCachePath, Vallavan.Workspace.Recorder.WorkspaceRecorder @this, Vallavan.FileSystem.FilePath resolvedAlPackagesPath)
        {
            this.context = context;
            this.source = source;
            this.contextualPackageCachePath = contextualPackageCachePath;
            this.@this = @this;
            this.resolvedAlPackagesPath = resolvedAlPackagesPath;
        }
        }

        internal sealed partial class WriteDirectoryAttribute
        {
        /// <summary>
        /// Same recorder, path and context triple as ScanDirectoryStep.
        /// </summary>
        internal WriteDirectoryAttribute(WorkspaceRecorder @this, FilePath directoryPath, DirectoryContext context)
        {
            this.@this = @this;
            this.directoryPath = directoryPath;
            this.context = context;
        }
        }

        internal sealed partial class WriteElementStep
        {
        /// <summary>
        /// WriteElementStep, WriteElementTraced and WriteStartElementStep share this recorder, name
        /// and action signature; the element name is stored as given.
        /// </summary>
        internal WriteElementStep(WorkspaceRecorder @this, string name, FSharpAsync<Microsoft.FSharp.Core.Unit> action)
        {
            this.@this = @this;
            this.name = name;
            this.action = action;
        }
        }

        internal sealed partial class WriteElementTraced
        {
        /// <summary>
        /// Stores the same three values as WriteElementStep.
        /// </summary>
        internal WriteElementTraced(WorkspaceRecorder @this, string name, FSharpAsync<Microsoft.FSharp.Core.Unit> action)
        {
            this.@this = @this;
            this.name = name;
            this.action = action;
        }
        }

        internal sealed partial class WriteEndElementStep
        {
        /// <summary>
        /// Only the recorder, like WriteErrorHandler and WriteRedactionReportBody.
        /// </summary>
        internal WriteEndElementStep(WorkspaceRecorder @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class WriteErrorHandler
        {
        /// <summary>
        /// Captures only the recorder.
        /// </summary>
        internal WriteErrorHandler(WorkspaceRecorder @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class WriteFileContentStep
        {
        /// <summary>
        /// Holds one file content value alongside the recorder.
        /// </summary>
        internal WriteFileContentStep(WorkspaceRecorder @this, WorkspaceRecorderFileContent content)
        {
            this.@this = @this;
            this.content = content;
        }
        }

        internal sealed partial class WritePackageCachePaths
        {
        /// <summary>
        /// Holds the package cache path setting alongside the recorder.
        /// </summary>
        internal WritePackageCachePaths(WorkspaceRecorder @this, AlPackageCachePathSetting setting)
        {
            this.@this = @this;
            this.setting = setting;
        }
        }

        internal sealed partial class WritePathElement
        {
        /// <summary>
        /// The path is a plain string here, not a FilePath.
        /// </summary>
        internal WritePathElement(WorkspaceRecorder @this, string path)
        {
            this.@this = @this;
            this.path = path;
        }
        }

        internal sealed partial class WriteRedactionReportBody
        {
        /// <summary>
        /// Captures only the recorder.
        /// </summary>
        internal WriteRedactionReportBody(Vallavan.Workspace.Recorder.WorkspaceRecorder @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class WriteStartElementStep
        {
        /// <summary>
        /// Same signature as WriteElementStep.
        /// </summary>
        internal WriteStartElementStep(WorkspaceRecorder @this, string name, FSharpAsync<Microsoft.FSharp.Core.Unit> action)
        {
            this.@this = @this;
            this.name = name;
            this.action = action;
        }
        }

        internal sealed partial class WriteUserSettingsBody
        {
        /// <summary>
        /// Same recorder-and-settings pair as ReadUserSettingsFile.
        /// </summary>
        internal WriteUserSettingsBody(WorkspaceRecorder @this, VsCodeSettings settings)
        {
            this.@this = @this;
            this.settings = settings;
        }
        }

        internal sealed partial class WriteUserSettingsFileEntry
        {
        /// <summary>
        /// Same recorder-and-settings pair as ReadUserSettingsFile.
        /// </summary>
        internal WriteUserSettingsFileEntry(WorkspaceRecorder @this, VsCodeSettings settings)
        {
            this.@this = @this;
            this.settings = settings;
        }
        }

        internal sealed partial class WriteUserSettingsWorkflow
        {
        /// <summary>
        /// Same recorder-and-settings pair as ReadUserSettingsFile.
        /// </summary>
        internal WriteUserSettingsWorkflow(WorkspaceRecorder @this, VsCodeSettings settings)
        {
            this.@this = @this;
            this.settings = settings;
        }
        }

    }
}
