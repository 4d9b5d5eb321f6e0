/*
 * Records a VS Code workspace definition file through a WorkspaceRecorder as a chain of F# async
 * closures. RecordWorkspaceAction parses the file and rethrows a parse error. It then hands the
 * parsed definition and the user-settings computation on, and WriteCodeWorkspaceAction wraps a
 * delayed CodeWorkspaceBody in a "CodeWorkspace" element. That body writes, in order: the path
 * attribute, the user settings when present, the file entry read from disk, a "Definition"
 * element, and an async "Scan" element that visits the folders one by one. The steps are chained
 * with AsyncPrimitives.Bind, so writes follow that sequence on the one shared recorder. The
 * closures copy the recorder, path and definition they need into fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using Vallavan.Workspace.Recorder;

namespace PackageCacheAsync {
  internal static partial class RecorderAsyncClosures {
    internal sealed partial class RecordWorkspaceAction : FSharpFunc<Activity, FSharpAsync<Unit>> {
      /// <summary>
      /// Parsing happens when this function is applied, before any async work starts, so a
      /// malformed workspace file throws here with the parser's exception rather than inside the
      /// returned computation.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Activity activity) {
        WorkspaceDefinitionFile workspaceDefinitionFile =
            WorkspaceDefinitionParser.ParseWorkspaceDefinitionFile(codeWorkspacePath);
        FSharpResult<WorkspaceDefinition, Exception> tuple = workspaceDefinitionFile.Result;
        Exception ex;
        // Tag 0 is the Ok case of FSharpResult; any other tag is Error, whose exception is
        // rethrown with its original stack trace kept by ExceptionDispatchInfo.
        if (tuple.Tag != 0) {
          ex = tuple.ErrorValue;
          ExceptionDispatchInfo.Capture(ex).Throw();
          // Throw never returns, so this line is not reached; it lets the branch end without a
          // value for codeWorkspace.
          throw new Exception("Unreachable code detected.");
        }
        WorkspaceDefinition codeWorkspace = tuple.ResultValue;
        // The settings computation is passed on together with the path and the parsed definition,
        // for SettingsContinuation to consume.
        FSharpAsync<FSharpOption<VsCodeSettings>> userSettingsAsync = recorder.getUserSettings();
        return AsyncPrimitives.MakeAsync(new SettingsContinuation(recorder, codeWorkspacePath, codeWorkspace, userSettingsAsync));
      }
    }

    /// <summary>
    /// Receives the user settings, which are null when the option is None, and opens the outer
    /// CodeWorkspace element; the recorder, path and parsed definition are fixed at construction.
    /// </summary>
    [Serializable]
    internal sealed class WriteCodeWorkspaceAction : FSharpFunc<FSharpOption<VsCodeSettings>, FSharpAsync<Unit>> {
      public WorkspaceRecorder recorder;
      public Vallavan.FileSystem.FilePath codeWorkspacePath;
      public WorkspaceDefinition codeWorkspace;

      internal WriteCodeWorkspaceAction(WorkspaceRecorder recorder, Vallavan.FileSystem.FilePath codeWorkspacePath, WorkspaceDefinition codeWorkspace) {
        this.recorder = recorder;
        this.codeWorkspacePath = codeWorkspacePath;
        this.codeWorkspace = codeWorkspace;
      }

      /// <summary>
      /// The body is wrapped in Delay so none of its writes happen while this method builds the
      /// element; they run only when the computation handed to writeElementAsync is run, and
      /// CopyContinuation is given that computation.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(FSharpOption<VsCodeSettings> userSettings) {
        FSharpAsync<Unit> unitAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
          new CodeWorkspaceBody(recorder, codeWorkspacePath, codeWorkspace, userSettings));
        FSharpAsync<Unit> argumentValue = recorder.writeElementAsync("CodeWorkspace", unitAsync);
        return AsyncPrimitives.MakeAsync(new CopyContinuation(recorder, argumentValue));
      }
    }

    [Serializable]
    internal sealed partial class CodeWorkspaceBody : FSharpFunc<Unit, FSharpAsync<Unit>> {
      /// <summary>
      /// State captured for the body of the CodeWorkspace element; userSettings is null for None.
      /// </summary>
      public WorkspaceRecorder recorder;
      public Vallavan.FileSystem.FilePath codeWorkspacePath;
      public WorkspaceDefinition codeWorkspace;
      public FSharpOption<VsCodeSettings> userSettings;

      internal CodeWorkspaceBody(WorkspaceRecorder recorder, Vallavan.FileSystem.FilePath codeWorkspacePath, WorkspaceDefinition codeWorkspace, FSharpOption<VsCodeSettings> userSettings) {
        this.recorder = recorder;
        this.codeWorkspacePath = codeWorkspacePath;
        this.codeWorkspace = codeWorkspace;
        this.userSettings = userSettings;
      }

      /// <summary>
      /// The path attribute is written first, before any child element this body produces, then the
      /// rest is returned as a bound computation.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        recorder.writeAttr("path", codeWorkspacePath.Name);
        // The user settings (when there are any) come first, then the workspace file entry, its
        // definition and the scan of its folders.
        FSharpAsync<Unit> settings = userSettings == null
          ? ExtraTopLevelOperators.DefaultAsyncBuilder.Zero()
          : recorder.writeUserSettingsAsync(userSettings.Value);
        // BindComputations runs settings and then calls ReadWorkspaceFileEntryAction, so the file
        // entry is read only after the settings are written; with no settings, Zero completes at
        // once and the entry is read next.
        return AsyncPrimitives.MakeAsync(new BindComputations(settings, new ReadWorkspaceFileEntryAction(recorder, codeWorkspacePath, codeWorkspace, userSettings)));
      }
    }

    [Serializable]
    internal sealed partial class RecorderCapture2 : FSharpFunc<Unit, Unit> {
      /// <summary>
      /// Runs a WriteFileContents over the captured recorder and returns its unit result; the null
      /// argument is how unit is passed.
      /// </summary>
      public WorkspaceRecorder recorder;

      internal RecorderCapture2(WorkspaceRecorder recorder) {
        this.recorder = recorder;
      }

      public override Unit Invoke(Unit unitVar0) {
        return new WriteFileContents(recorder).Invoke(null);
      }
    }

    /// <summary>
    /// Ignores its unit argument and returns the stored computation unchanged, acting as a bind
    /// continuation whose next step is fixed in advance.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation3 : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public FSharpAsync<Unit> computation2;

      internal ReturnComputation3(FSharpAsync<Unit> computation2) {
        this.computation2 = computation2;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
        return computation2;
      }
    }

    /// <summary>
    /// Async body that runs computation1 within the given activation and then runs the computation
    /// that part2 returns for its unit result.
    /// </summary>
    [Serializable]
    internal sealed class BindComputations : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      public FSharpAsync<Unit> computation1;
      public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

      internal BindComputations(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
        this.computation1 = computation1;
        this.part2 = part2;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.Bind(ctxt, computation1, part2);
      }
    }

    /// <summary>
    /// Async body that completes immediately with unit (null) and does nothing else; it holds no
    /// state, so one shared Instance serves every use.
    /// </summary>
    [Serializable]
    internal sealed class SuccessfulCompletion : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      internal static readonly SuccessfulCompletion Instance = new SuccessfulCompletion();

      internal SuccessfulCompletion() {
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncActivation<Unit>.Success(ctxt, null);
      }
    }

    /// <summary>
    /// Continuation that ignores its argument and yields an async built over SuccessfulCompletion,
    /// which finishes at once; it is stateless, hence the single Instance.
    /// </summary>
    [Serializable]
    internal sealed class EmptyComputation : FSharpFunc<Unit, FSharpAsync<Unit>> {
      internal static readonly EmptyComputation Instance = new EmptyComputation();

      internal EmptyComputation() {
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        return AsyncPrimitives.MakeAsync(SuccessfulCompletion.Instance);
      }
    }

    /// <summary>
    /// Runs computation and then the empty continuation, so the effect is computation's work
    /// followed by an immediate unit completion.
    /// </summary>
    [Serializable]
    internal sealed class BindToEmptyComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      public FSharpAsync<Unit> computation;

      internal BindToEmptyComputation(FSharpAsync<Unit> computation) {
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.Bind(ctxt, computation, EmptyComputation.Instance);
      }
    }

    /// <summary>
    /// Step of the CodeWorkspace body that runs after the user settings: it reads the workspace
    /// file's entry as the VsCodeWorkspace kind and binds it to WriteWorkspaceFileEntryAction.
    /// </summary>
    [Serializable]
    internal sealed class ReadWorkspaceFileEntryAction : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public WorkspaceRecorder recorder;
      public Vallavan.FileSystem.FilePath codeWorkspacePath;
      public WorkspaceDefinition codeWorkspace;
      public FSharpOption<VsCodeSettings> userSettings;

      internal ReadWorkspaceFileEntryAction(WorkspaceRecorder recorder, Vallavan.FileSystem.FilePath codeWorkspacePath, WorkspaceDefinition codeWorkspace, FSharpOption<VsCodeSettings> userSettings) {
        this.recorder = recorder;
        this.codeWorkspacePath = codeWorkspacePath;
        this.codeWorkspace = codeWorkspace;
        this.userSettings = userSettings;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        // AwaitTask turns the returned Task into an F# async, so the chain waits for the entry
        // before anything else is written.
        FSharpAsync<WorkspaceRecorderFileEntry> entryAsync = FSharpAsync.AwaitTask(
          WorkspaceRecorderUtils.readFileEntryAsync(codeWorkspacePath,
            WorkspaceRecorderFileKind.VsCodeWorkspace));
        return AsyncPrimitives.MakeAsync(new BindFileEntry(recorder, codeWorkspace, userSettings, entryAsync));
      }
    }

    /// <summary>
    /// Writes everything that follows the file entry in a fixed order: the entry as returned by
    /// redaction, the Definition element, then the async Scan element.
    /// </summary>
    [Serializable]
    internal sealed class WriteWorkspaceFileEntryAction : FSharpFunc<WorkspaceRecorderFileEntry, FSharpAsync<Unit>> {
      public WorkspaceRecorder recorder;
      public WorkspaceDefinition codeWorkspace;
      public FSharpOption<VsCodeSettings> userSettings;

      internal WriteWorkspaceFileEntryAction(WorkspaceRecorder recorder, WorkspaceDefinition codeWorkspace, FSharpOption<VsCodeSettings> userSettings) {
        this.recorder = recorder;
        this.codeWorkspace = codeWorkspace;
        this.userSettings = userSettings;
      }

      public override FSharpAsync<Unit> Invoke(WorkspaceRecorderFileEntry workspaceFileEntry) {
        // Only the entry returned by applyRedactionIfNeeded goes to writeFileEntry; the entry as
        // read from disk is not handed to the recorder.
        WorkspaceRecorderFileEntry recordedFileEntry = recorder.applyRedactionIfNeeded(workspaceFileEntry);
        recorder.writeFileEntry(recordedFileEntry, false);
        // Definition is requested through the synchronous writeElement before the Scan computation
        // below is built or run.
        recorder.writeElement("Definition", new WriteDefinitionElement(recorder, codeWorkspace));
        FSharpAsync<Unit> scanAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
          new WriteFoldersAsync(recorder, codeWorkspace, userSettings));
        // Scan's body is delayed like the outer element's, so folder writes start only when this
        // computation is run; ScanElementContinuation is given it to continue the chain.
        FSharpAsync<Unit> argumentValue = recorder.writeElementAsync("Scan", scanAsync);
        return AsyncPrimitives.MakeAsync(new ScanElementContinuation(recorder, argumentValue));
      }
    }

    /// <summary>
    /// Async body that waits for the file-entry computation and passes the entry to a
    /// WriteWorkspaceFileEntryAction built from the captured recorder, definition and settings.
    /// </summary>
    [Serializable]
    internal sealed class BindFileEntry : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      public WorkspaceRecorder recorder;
      public WorkspaceDefinition codeWorkspace;
      public FSharpOption<VsCodeSettings> userSettings;
      public FSharpAsync<WorkspaceRecorderFileEntry> computation;

      internal BindFileEntry(WorkspaceRecorder recorder, WorkspaceDefinition codeWorkspace, FSharpOption<VsCodeSettings> userSettings, FSharpAsync<WorkspaceRecorderFileEntry> computation) {
        this.recorder = recorder;
        this.codeWorkspace = codeWorkspace;
        this.userSettings = userSettings;
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.Bind(ctxt, computation, new WriteWorkspaceFileEntryAction(recorder, codeWorkspace, userSettings));
      }
    }

    /// <summary>
    /// Writes the parsed definition. A Folders element is written only when there is at least one
    /// folder, and an AlPackageCachePaths element only when that option is Some. With neither, this
    /// closure writes nothing inside Definition.
    /// </summary>
    [Serializable]
    internal sealed class WriteDefinitionElement : FSharpFunc<Unit, Unit> {
      public WorkspaceRecorder recorder;
      public WorkspaceDefinition codeWorkspace;

      internal WriteDefinitionElement(WorkspaceRecorder recorder, WorkspaceDefinition codeWorkspace) {
        this.recorder = recorder;
        this.codeWorkspace = codeWorkspace;
      }

      public override Unit Invoke(Unit unitVar0) {
        if (codeWorkspace.Folders.Length > 0)
          recorder.writeElement("Folders", new WriteFoldersElement(recorder, codeWorkspace));
        FSharpOption<AlPackageCachePathSetting> alPackageCachePaths = codeWorkspace.PackageCachePaths;
        // None is null in C#, so a missing cache setting returns here and no AlPackageCachePaths
        // element is written.
        if (alPackageCachePaths == null) {
          return null;
        }
        AlPackageCachePathSetting setting = alPackageCachePaths.Value;
        recorder.writeElement("AlPackageCachePaths", new WriteCachePathsElement(recorder, setting));
        return null;
      }
    }

    [Serializable]
    internal sealed class WriteFoldersElement : FSharpFunc<Unit, Unit> {
      public WorkspaceRecorder recorder;
      public WorkspaceDefinition codeWorkspace;

      internal WriteFoldersElement(WorkspaceRecorder recorder, WorkspaceDefinition codeWorkspace) {
        this.recorder = recorder;
        this.codeWorkspace = codeWorkspace;
      }

      public override Unit Invoke(Unit unitVar0) {
        FSharpList<WorkspaceFolder> folders = codeWorkspace.Folders;
        // Walks the F# list by hand: a non-empty cell has a non-null TailOrNull and the terminal
        // empty list has null. For [a; b] it writes a, then b, then meets the empty list's null
        // tail and stops; an empty list writes nothing.
        for (FSharpList<WorkspaceFolder> tailOrNull = folders.TailOrNull;
          tailOrNull != null;
          folders = tailOrNull, tailOrNull = folders.TailOrNull) {
          WorkspaceFolder folder = folders.HeadOrDefault;
          recorder.writeElement("Folder", new WriteFolderElement(recorder, folder));
        }
        return null;
      }
    }

    [Serializable]
    internal sealed class WriteFolderElement : FSharpFunc<Unit, Unit> {
      public WorkspaceRecorder recorder;
      public WorkspaceFolder folder;

      internal WriteFolderElement(WorkspaceRecorder recorder, WorkspaceFolder folder) {
        this.recorder = recorder;
        this.folder = folder;
      }

      /// <summary>
      /// Writes the name attribute only for a non-blank name, so a folder whose name is null, empty
      /// or whitespace gets only path and absolutePath.
      /// </summary>
      public override Unit Invoke(Unit unitVar0) {
        if (!string.IsNullOrWhiteSpace(folder.Name)) {
          recorder.writeAttr("name", folder.Name);
        }
        recorder.writeAttr("path", folder.WorkspaceRelativePath);
        recorder.writeAttr("absolutePath", folder.FileInfo.Name);
        return null;
      }
    }

    [Serializable]
    internal sealed class WriteCachePathsElement : FSharpFunc<Unit, Unit> {
      public WorkspaceRecorder recorder;
      public AlPackageCachePathSetting setting;

      internal WriteCachePathsElement(WorkspaceRecorder recorder, AlPackageCachePathSetting setting) {
        this.recorder = recorder;
        this.setting = setting;
      }

      public override Unit Invoke(Unit unitVar0) {
        // Same list walk, testing the current cell: an empty Paths list writes no Path element,
        // and [x; y] writes two, one per string in list order.
        for (FSharpList<string> paths = setting.Paths; paths.TailOrNull != null; paths = paths.TailOrNull) {
          string path = paths.HeadOrDefault;
          recorder.writeElement("Path", new WriteCachePathElement(recorder, path));
        }
        return null;
      }
    }

    [Serializable]
    internal sealed class WriteCachePathElement : FSharpFunc<Unit, Unit> {
      public WorkspaceRecorder recorder;
      public string path;

      internal WriteCachePathElement(WorkspaceRecorder recorder, string path) {
        this.recorder = recorder;
        this.path = path;
      }

      /// <summary>
      /// Each cache path becomes the name attribute of its own Path element, written as given.
      /// </summary>
      public override Unit Invoke(Unit unitVar0) {
        recorder.writeAttr("name", path);
        return null;
      }
    }

    /// <summary>
    /// Body of the Scan element. With no folders it returns Zero, so no Folders element appears
    /// under Scan, matching the Length check for the Definition element.
    /// </summary>
    [Serializable]
    internal sealed class WriteFoldersAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public WorkspaceRecorder recorder;
      public WorkspaceDefinition codeWorkspace;
      public FSharpOption<VsCodeSettings> userSettings;

      internal WriteFoldersAsync(WorkspaceRecorder recorder, WorkspaceDefinition codeWorkspace, FSharpOption<VsCodeSettings> userSettings) {
        this.recorder = recorder;
        this.codeWorkspace = codeWorkspace;
        this.userSettings = userSettings;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        if (codeWorkspace.Folders.Length > 0) {
          FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
            new ForEachFolderAsync(recorder, codeWorkspace, userSettings));
          // The per-folder loop is delayed and wrapped in a Folders element;
          // FoldersElementContinuation is given that computation to run next in the chain.
          FSharpAsync<Unit> argumentValue = recorder.writeElementAsync("Folders", computation2);
          return AsyncPrimitives.MakeAsync(new FoldersElementContinuation(recorder, argumentValue));
        }
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }

    /// <summary>
    /// Per-folder step used by ForEachFolderAsync: it wraps a delayed ScanFolderBody for the folder
    /// in a Folder element, so a folder's scan is built only when the loop reaches it.
    /// </summary>
    [Serializable]
    internal sealed class WriteFolderAsync : FSharpFunc<WorkspaceFolder, FSharpAsync<Unit>> {
      public WorkspaceRecorder recorder;
      public WorkspaceDefinition codeWorkspace;
      public FSharpOption<VsCodeSettings> userSettings;

      internal WriteFolderAsync(WorkspaceRecorder recorder, WorkspaceDefinition codeWorkspace, FSharpOption<VsCodeSettings> userSettings) {
        this.recorder = recorder;
        this.codeWorkspace = codeWorkspace;
        this.userSettings = userSettings;
      }

      public override FSharpAsync<Unit> Invoke(WorkspaceFolder folder) {
        FSharpAsync<Unit> folderEntry = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
          new ScanFolderBody(recorder, codeWorkspace, userSettings, folder));
        FSharpAsync<Unit> argumentValue = recorder.writeElementAsync("Folder", folderEntry);
        return AsyncPrimitives.MakeAsync(new FolderElementContinuation(argumentValue));
      }
    }

    [Serializable]
    internal sealed class ForEachFolderAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public WorkspaceRecorder recorder;
      public WorkspaceDefinition codeWorkspace;
      public FSharpOption<VsCodeSettings> userSettings;

      internal ForEachFolderAsync(WorkspaceRecorder recorder, WorkspaceDefinition codeWorkspace, FSharpOption<VsCodeSettings> userSettings) {
        this.recorder = recorder;
        this.codeWorkspace = codeWorkspace;
        this.userSettings = userSettings;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        IEnumerable<WorkspaceFolder> folders = codeWorkspace.Folders;
        // The async builder's For runs the body for each folder in list order and starts the next
        // only after the previous completes, so Folder elements under Scan follow the definition's
        // folder order.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.For(folders, new WriteFolderAsync(recorder, codeWorkspace, userSettings));
      }
    }

    [Serializable]
    internal sealed partial class EmptyCompletion : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      internal EmptyCompletion() {
      }

      /// <summary>
      /// Completes the activation at once with unit, like SuccessfulCompletion, but without a
      /// shared instance, so each use creates its own.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncActivation<Unit>.Success(ctxt, null);
      }
    }
  }
}
