/*
 * Reads a workspace file entry, records it, and then decides whether the file leads on to
 * package-cache paths that also need recording. ReadFileEntryStep starts the read for a (kind,
 * path) pair. AwaitFileEntry waits for the read and hands the entry to RecordFileEntryHandler,
 * which redacts and writes it, then picks one of three follow-ups: deserializing settings,
 * recording a workspace's cache setting, or recording a cache path taken from user settings.
 * ResolveAlPackageCachePath and WriteCachePathAttributes write an AlPackageCachePath element and
 * may scan the resolved directory in a new package-cache context. ScanAlPackageCachePaths walks
 * each configured path in turn. Each step copies the recorder, context and file path into the next
 * one, and the small Bind/Return classes run one computation and then complete with unit.
 */
using System;
using System.Collections.Generic;
using App.PackageCacheMessages;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using Vallavan.Workspace.Recorder;

namespace PackageCacheAsync {
internal static partial class RecorderAsyncClosures {
  internal sealed partial class ReadFileEntryStep : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Vallavan.Workspace.Recorder.WorkspaceRecorderFileKind, Vallavan.FileSystem.FilePath>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    /// <summary>
    /// Item1 is the file kind and Item2 is the path, but readFileEntryAsync takes them in the
    /// opposite order (path, kind). That call happens as soon as Invoke runs, so the task exists
    /// before the returned async is started; AwaitTask only waits for its result. The pair's parts
    /// are passed on separately so the handler can branch on the kind and reuse the path.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(System.Tuple<Vallavan.Workspace.Recorder.WorkspaceRecorderFileKind, Vallavan.FileSystem.FilePath> fileKindAndPath) => Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new RecorderAsyncClosures.AwaitFileEntry(this.@this, this.context, this.directoryKind, fileKindAndPath.Item2, fileKindAndPath.Item1, Microsoft.FSharp.Control.FSharpAsync.AwaitTask<global::Vallavan.Workspace.Recorder.WorkspaceRecorderFileEntry>(global::Vallavan.Workspace.Recorder.WorkspaceRecorderUtils.readFileEntryAsync(fileKindAndPath.Item2, fileKindAndPath.Item1))));
  }
  /// <summary>
  /// Continuation that ignores its unit input and hands back a computation captured at
  /// construction, so it can be bound after another step to run computation2 next.
  /// </summary>
  [System.Serializable]
  internal sealed class ReturnComputation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ReturnComputation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2) => this.computation2 = computation2;
    /// <summary>
    /// Returns the same stored instance on every call, so it does not build a fresh computation
    /// each time.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) => this.computation2;
  }
  /// <summary>
  /// Runs computation1 and, once it succeeds, passes its unit result to part2 to get the next
  /// computation, all within the caller's activation.
  /// </summary>
  [System.Serializable]
  internal sealed class BindComputation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal BindComputation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2)
    { this.computation1 = computation1; this.part2 = part2; }
    /// <summary>
    /// The activation ctxt carries the continuations, so a failure or cancellation in computation1
    /// goes there and part2 is not called.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
  }
  [System.Serializable]
  internal sealed partial class RecordFileEntryHandler : Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.Recorder.WorkspaceRecorderFileEntry, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    /// <summary>
    /// These fields are copied from AwaitFileEntry. directoryKind is the kind of the enclosing
    /// directory, if any, and fileKind is the kind of the entry just read.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Vallavan.Workspace.Recorder.WorkspaceRecorder @this;
    public Vallavan.Workspace.Recorder.DirectoryContext context;
    public Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Workspace.Recorder.WorkspaceRecorderFileKind> directoryKind;
    public Vallavan.FileSystem.FilePath filePath;
    public Vallavan.Workspace.Recorder.WorkspaceRecorderFileKind fileKind;
    /// <summary>
    /// Records the entry first, then returns the follow-up work as a unit async. Zero is returned
    /// wherever there is nothing more to do, so callers can always bind the result.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(global::Vallavan.Workspace.Recorder.WorkspaceRecorderFileEntry fileEntry) {
      // Redaction is applied before writing, so only the value returned by applyRedactionIfNeeded
      // reaches writeFileEntry and the raw entry is never written.
      global::Vallavan.Workspace.Recorder.WorkspaceRecorderFileEntry workspaceRecorderFileEntry = this.@this.applyRedactionIfNeeded(fileEntry);
      // The options flag decides whether the entry's contents are written along with it.
      bool writeContents = this.@this.options.WriteContents;
      this.@this.writeFileEntry(workspaceRecorderFileEntry, writeContents);
      FSharpValueOption<global::Vallavan.Workspace.Recorder.WorkspaceRecorderFileKind> directoryKind = this.directoryKind;
      // Tag 1 on the value option means ValueSome. This branch needs the directory kind to be the
      // case with tag 1 and the file kind to be the case with tag 6. It returns in every path, so
      // the checks below run only when this condition fails.
      if (directoryKind.Tag == 1 && directoryKind.Value.Tag == 1 && this.fileKind.Tag == 6) {
        // Within that branch, only a context of the case with tag 1 goes on to read settings; any
        // other context ends here with no further work.
        if (this.context.Tag != 1)
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        // The settings are deserialized from the same file that was just recorded, and
        // SettingsBindContinuation receives the result.
        FSharpAsync<VsCodeSettings> settingsAsync = VsCodeSettingsSerializer.DeserializeAsync(this.filePath);
        return AsyncPrimitives.MakeAsync<Unit>(new RecorderAsyncClosures.SettingsBindContinuation(this.@this, this.context, this.filePath, settingsAsync));
      }
      // The pattern match both checks that the context is Workspace and binds it, so context below
      // is the Workspace case. Any file kind other than tag 1 stops here.
      if (this.fileKind.Tag != 1 || !(this.context is DirectoryContext.Workspace context))
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      WorkspaceBinding<bool, FSharpOption<VsCodeSettings>, WorkspaceDefinition> workspaceDefinition = context.Item;
      // A null option is None. The workspace definition's PackageCachePaths setting is checked
      // before the settings, so when it is present the settings' cache path is not used.
      FSharpOption<AlPackageCachePathSetting> alPackageCachePath = workspaceDefinition.Workspace.PackageCachePaths;
      if (alPackageCachePath != null)
        return AsyncPrimitives.MakeAsync<Unit>(new RecorderAsyncClosures.BindEmptyAsync(CompensationOps.RecordFileWithSettingAsync(this.@this, this.context, this.filePath, workspaceDefinition.Workspace.WorkspaceFile, alPackageCachePath.Value)));
      // This fallback is reached only when the workspace definition has no PackageCachePaths. It
      // uses the settings already attached to the context, not the file just read.
      FSharpOption<VsCodeSettings> settings = this.context.Settings;
      // Both the settings and their AlPackageCachePath must be Some; if either is None, nothing
      // further is recorded.
      if (settings == null || settings.Value.AlPackageCachePath == null)
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // Here the source given is options.UserSettingsPath, which marks these paths as coming from
      // user settings rather than from the workspace file.
      return AsyncPrimitives.MakeAsync<Unit>(new RecorderAsyncClosures.BindDelayedZeroAsync(CompensationOps.RecordFileWithSettingAsync(this.@this, this.context, this.filePath, this.@this.options.UserSettingsPath, settings.Value.AlPackageCachePath.Value)));
    }
  }
  [System.Serializable]
  internal sealed partial class AwaitFileEntry : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    /// <summary>
    /// These fields carry the state from ReadFileEntryStep unchanged into the handler built in
    /// Invoke.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Vallavan.Workspace.Recorder.WorkspaceRecorder @this;
    public Vallavan.Workspace.Recorder.DirectoryContext context;
    public Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Workspace.Recorder.WorkspaceRecorderFileKind> directoryKind;
    public Vallavan.FileSystem.FilePath filePath;
    public Vallavan.Workspace.Recorder.WorkspaceRecorderFileKind fileKind;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Workspace.Recorder.WorkspaceRecorderFileEntry> computation;
    /// <summary>
    /// A new RecordFileEntryHandler is built on each run. When the read completes, the entry is
    /// passed to it and the handler's async continues in ctxt.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, global::Vallavan.Workspace.Recorder.WorkspaceRecorderFileEntry>(ctxt, this.computation, new RecorderAsyncClosures.RecordFileEntryHandler(this.@this, this.context, this.directoryKind, this.filePath, this.fileKind));
  }
  [System.Serializable]
  internal sealed partial class ResolveAlPackageCachePath : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    /// <summary>
    /// source is the file credited as the origin of the setting. contextualPackageCachePath is the
    /// path string exactly as configured, before it is resolved.
    /// </summary>
    public Vallavan.Workspace.Recorder.DirectoryContext context;
    public Vallavan.FileSystem.FilePath filePath;
    public Vallavan.FileSystem.FilePath source;
    public string contextualPackageCachePath;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Vallavan.Workspace.Recorder.WorkspaceRecorder @this;

    /// <summary>
    /// Resolves one configured cache path and, if it resolves, writes one AlPackageCachePath
    /// element for it. An unresolved path leaves no trace in the output.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      // The path is resolved against the directory that holds filePath. For example, a filePath
      // named /ws/app/app.json gives /ws/app as the base.
      FSharpValueOption<string> fsharpValueOption = WorkspaceRecorderUtils.resolvePathRelativeToAppJsonDirectory(System.IO.Path.GetDirectoryName(this.filePath.Name), contextualPackageCachePath);
      // ValueNone means the path could not be resolved. In that case no element is written and the
      // step completes.
      if (fsharpValueOption.Tag != 1)
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      string name = fsharpValueOption.Value;
      FilePath resolvedPath = FilePath.New(name);
      // Delay means WriteCachePathAttributes runs only when writeElementAsync runs its content
      // async, not at this line. Its attributes and any nested scan therefore land inside the
      // AlPackageCachePath element.
      FSharpAsync<Unit> writeElement = this.@this.writeElementAsync("AlPackageCachePath", ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RecorderAsyncClosures.WriteCachePathAttributes(this.context, this.source, this.contextualPackageCachePath, this.@this, resolvedPath)));
      // Runs the element write and then completes with unit, so this step finishes only after the
      // element has been fully written.
      return AsyncPrimitives.MakeAsync<Unit>(new RecorderAsyncClosures.BindThenSuccess(writeElement));
    }
  }
  /// <summary>
  /// Completes the activation with unit; null is how F# represents the unit value.
  /// </summary>
  [System.Serializable]
  internal sealed class SuccessUnitFunc : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal SuccessUnitFunc() {}
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, null);

    /// <summary>
    /// The function holds no state, so a single shared instance serves every caller.
    /// </summary>
    internal static readonly RecorderAsyncClosures.SuccessUnitFunc SuccessUnitInstance = new RecorderAsyncClosures.SuccessUnitFunc();
  }
  /// <summary>
  /// Continuation that ignores its input and returns an async that completes straight away with
  /// unit, through the shared SuccessUnitFunc.
  /// </summary>
  [System.Serializable]
  internal sealed class ReturnSuccessUnitFunc : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ReturnSuccessUnitFunc() {}
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) => Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(RecorderAsyncClosures.SuccessUnitFunc.SuccessUnitInstance);
    internal static readonly RecorderAsyncClosures.ReturnSuccessUnitFunc ReturnSuccessUnitInstance = new RecorderAsyncClosures.ReturnSuccessUnitFunc();
  }
  /// <summary>
  /// Runs the captured computation, then finishes through ReturnSuccessUnitFunc, which lets
  /// ResolveAlPackageCachePath return the element write as a single unit async.
  /// </summary>
  [System.Serializable]
  internal sealed class BindThenSuccess : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal BindThenSuccess(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation) => this.computation = computation;
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, RecorderAsyncClosures.ReturnSuccessUnitFunc.ReturnSuccessUnitInstance);
  }
  [System.Serializable]
  internal sealed partial class WriteCachePathAttributes : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    /// <summary>
    /// The same values as in ResolveAlPackageCachePath, plus the resolved path that the attributes
    /// and the scan use.
    /// </summary>
    public Vallavan.Workspace.Recorder.DirectoryContext context;
    public Vallavan.FileSystem.FilePath source;
    public string contextualPackageCachePath;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Vallavan.Workspace.Recorder.WorkspaceRecorder @this;
    public Vallavan.FileSystem.FilePath resolvedAlPackagesPath;

    /// <summary>
    /// Writes the attributes of the current element, then decides whether the resolved directory
    /// should be scanned. When the scan is skipped, the element keeps its attributes but has no
    /// nested content.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      // Three attributes in order: the origin file, the raw configured string, and its resolved
      // form. For example, name ../cache with resolvedName /ws/cache.
      this.@this.writeAttr("source", this.source.Name);
      this.@this.writeAttr("name", this.contextualPackageCachePath);
      this.@this.writeAttr("resolvedName", this.resolvedAlPackagesPath.Name);
      // A null option means the context has no workspace definition, and then the subsumed check
      // is skipped.
      FSharpOption<WorkspaceDefinition> workspaceDefinition = this.context.WorkspaceDefinition;
      // A resolved path inside any workspace folder is marked subsumed, and that directory is not
      // scanned again here.
      if (workspaceDefinition != null && this.@this.isWithinAnyWorkspaceFolder(this.resolvedAlPackagesPath, workspaceDefinition.Value))
      {
        this.@this.writeAttr("subsumed", "true");
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // The scan is skipped when a recursive search of the directory finds none of the file kinds
      // in options.FileKinds. The attributes written above stay in place.
      if (!WorkspaceRecorderUtils.containsFileKindsRecurse(this.resolvedAlPackagesPath, this.@this.options.FileKinds))
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // The new package-cache context stores the current context as its parent and inherits the
      // current settings, so files found during the scan keep that link.
      FSharpOption<DirectoryContext> some = FSharpOption<DirectoryContext>.Some(this.context);
      FSharpOption<VsCodeSettings> settings = this.context.Settings;
      DirectoryContext contextOfPackageCache = DirectoryContext.NewPackageCache(new ContextSettingsPair<FSharpOption<DirectoryContext>, FSharpOption<VsCodeSettings>>(some, settings));
      // Scans the resolved directory under the new context, then completes with unit through
      // BindThenCompleted.
      return AsyncPrimitives.MakeAsync<Unit>(new RecorderAsyncClosures.BindThenCompleted(this.@this.scanDirectoryContentsAsync(this.resolvedAlPackagesPath, contextOfPackageCache)));
    }
  }
  /// <summary>
  /// Does the same work as SuccessUnitFunc: it completes the activation with unit.
  /// </summary>
  [System.Serializable]
  internal sealed class CompletedUnitFunc : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal CompletedUnitFunc() {}
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, null);

    internal static readonly RecorderAsyncClosures.CompletedUnitFunc CompletedUnitInstance = new RecorderAsyncClosures.CompletedUnitFunc();
  }
  /// <summary>
  /// Does the same as ReturnSuccessUnitFunc, built on CompletedUnitFunc; it ends the scan started
  /// in WriteCachePathAttributes.
  /// </summary>
  [System.Serializable]
  internal sealed class ReturnCompletedUnitFunc : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ReturnCompletedUnitFunc() {}
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) => Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(RecorderAsyncClosures.CompletedUnitFunc.CompletedUnitInstance);
    internal static readonly RecorderAsyncClosures.ReturnCompletedUnitFunc ReturnCompletedUnitInstance = new RecorderAsyncClosures.ReturnCompletedUnitFunc();
  }
  /// <summary>
  /// Runs the captured computation, then completes with unit through ReturnCompletedUnitFunc.
  /// </summary>
  [System.Serializable]
  internal sealed class BindThenCompleted : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal BindThenCompleted(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation) => this.computation = computation;
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, RecorderAsyncClosures.ReturnCompletedUnitFunc.ReturnCompletedUnitInstance);
  }
  [System.Serializable]
  internal sealed partial class ScanCachePathStep : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    /// <summary>
    /// These fields are the same for every path in one setting and are copied from
    /// ScanAlPackageCachePaths; only the path string changes between calls.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Vallavan.Workspace.Recorder.WorkspaceRecorder @this;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Vallavan.Workspace.Recorder.DirectoryContext context;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Vallavan.FileSystem.FilePath filePath;
    public Vallavan.FileSystem.FilePath source;
    /// <summary>
    /// Records one configured path, passing the shared file and source through to RecordFileAsync,
    /// then completes with unit through BindThenFinished.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(string contextualPackageCachePath) => AsyncPrimitives.MakeAsync<Unit>(new RecorderAsyncClosures.BindThenFinished(CompensationOps.RecordFileAsync(this.@this, this.context, this.filePath, this.source, contextualPackageCachePath)));
  }
  [System.Serializable]
  internal sealed partial class ScanAlPackageCachePaths : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    /// <summary>
    /// Holds the state needed to walk every path in one AlPackageCachePathSetting.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Vallavan.Workspace.Recorder.WorkspaceRecorder @this;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Vallavan.Workspace.Recorder.DirectoryContext context;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Vallavan.FileSystem.FilePath filePath;
    public Vallavan.FileSystem.FilePath source;
    public Vallavan.Workspace.AlPackageCachePathSetting setting;
    /// <summary>
    /// The async For runs the paths one at a time, in the order Paths yields them, and each one
    /// finishes before the next starts. An empty Paths completes at once and records nothing.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) => ExtraTopLevelOperators.DefaultAsyncBuilder.For<string>((IEnumerable<string>) this.setting.Paths, new RecorderAsyncClosures.ScanCachePathStep(this.@this, this.context, this.filePath, this.source));
  }
  /// <summary>
  /// Does the same work as SuccessUnitFunc: it completes the activation with unit.
  /// </summary>
  [System.Serializable]
  internal sealed class FinishedUnitFunc : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal FinishedUnitFunc() {}
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, null);

    internal static readonly RecorderAsyncClosures.FinishedUnitFunc FinishedUnitInstance = new RecorderAsyncClosures.FinishedUnitFunc();
  }
  /// <summary>
  /// Does the same as ReturnSuccessUnitFunc, built on FinishedUnitFunc; it ends each per-path step.
  /// </summary>
  [System.Serializable]
  internal sealed class ReturnFinishedUnitFunc : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ReturnFinishedUnitFunc() {}
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) => Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(RecorderAsyncClosures.FinishedUnitFunc.FinishedUnitInstance);
    internal static readonly RecorderAsyncClosures.ReturnFinishedUnitFunc ReturnFinishedUnitInstance = new RecorderAsyncClosures.ReturnFinishedUnitFunc();
  }
  /// <summary>
  /// Runs the captured computation, then completes with unit through ReturnFinishedUnitFunc.
  /// </summary>
  [System.Serializable]
  internal sealed class BindThenFinished : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal BindThenFinished(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation) => this.computation = computation;
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, RecorderAsyncClosures.ReturnFinishedUnitFunc.ReturnFinishedUnitInstance);
  }
  [System.Serializable]
  internal sealed partial class SettingsCachePathContinuation : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Workspace.VsCodeSettings, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    /// <summary>
    /// Carries the recorder, directory context and file path to the step that receives the
    /// VsCodeSettings deserialized in RecordFileEntryHandler.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Vallavan.Workspace.Recorder.WorkspaceRecorder @this;
    public Vallavan.Workspace.Recorder.DirectoryContext context;
    public Vallavan.FileSystem.FilePath filePath;
  }
}
}
