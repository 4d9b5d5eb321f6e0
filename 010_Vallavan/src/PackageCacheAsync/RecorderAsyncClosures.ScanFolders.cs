/*
 * Async continuations for recording a workspace's folders. ScanFolderBody writes one Folder
 * element's attributes and returns the scan of that folder's contents under a Workspace context.
 * FolderElementContinuation and FoldersElementContinuation run a computation and finish with unit.
 * ScanElementContinuation nests the given computation inside the package cache writer and the file
 * contents writer, on the current activation.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;
using Vallavan.Workspace.Recorder;

namespace PackageCacheAsync {
  internal static partial class RecorderAsyncClosures {
    internal sealed partial class FlushAndCopyFunc {
      public WorkspaceRecorder Recorder;

      /// <summary>
      /// DebuggerNonUserCode makes the debugger step over this constructor, which only stores the
      /// recorder.
      /// </summary>
      [DebuggerNonUserCode]
      internal FlushAndCopyFunc(WorkspaceRecorder Recorder) {
        this.Recorder = Recorder;
      }
    }

    /// <summary>
    /// After the workspace's Scan element: the package cache, then the redaction report and the
    /// file contents, as in a folder recording.
    /// </summary>
    [Serializable]
    internal sealed class ScanElementContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      public WorkspaceRecorder recorder;
      public FSharpAsync<Unit> computation;

      internal ScanElementContinuation(WorkspaceRecorder recorder, FSharpAsync<Unit> computation) {
        this.recorder = recorder;
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        // The given computation goes inside BindToPackageCacheWriter, and that whole async goes
        // inside BindToFileContents, so the order of work follows this nesting.
        FSharpAsync<Unit> scanThenPackageCache = AsyncPrimitives.MakeAsync(new BindToPackageCacheWriter(recorder, computation));
        // Invoked directly on the current activation rather than started as a new async.
        return new BindToFileContents(recorder, scanThenPackageCache).Invoke(ctxt);
      }
    }

    /// <summary>Completes with unit once the Folders element is written.</summary>
    [Serializable]
    internal sealed class FoldersElementContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      public WorkspaceRecorder recorder;
      public FSharpAsync<Unit> computation;

      internal FoldersElementContinuation(WorkspaceRecorder recorder, FSharpAsync<Unit> computation) {
        this.recorder = recorder;
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        // Bind runs computation and then EmptyComputation.Instance, so the result is unit whatever
        // computation produced; an exception from computation skips the continuation.
        return AsyncPrimitives.Bind(ctxt, computation, EmptyComputation.Instance);
      }
    }

    /// <summary>Completes with unit once one Folder element is written.</summary>
    [Serializable]
    internal sealed class FolderElementContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      public FSharpAsync<Unit> computation;

      internal FolderElementContinuation(FSharpAsync<Unit> computation) {
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        // Same Bind as FoldersElementContinuation, with no recorder captured.
        return AsyncPrimitives.Bind(ctxt, computation, EmptyComputation.Instance);
      }
    }

    /// <summary>
    /// Body of one Folder element: the folder's attributes, then its contents scanned in the
    /// workspace's context.
    /// </summary>
    [Serializable]
    internal sealed class ScanFolderBody : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public WorkspaceRecorder recorder;
      public WorkspaceDefinition codeWorkspace;
      public FSharpOption<VsCodeSettings> userSettings;
      public WorkspaceFolder folder;

      internal ScanFolderBody(WorkspaceRecorder recorder, WorkspaceDefinition codeWorkspace, FSharpOption<VsCodeSettings> userSettings, WorkspaceFolder folder) {
        this.recorder = recorder;
        this.codeWorkspace = codeWorkspace;
        this.userSettings = userSettings;
        this.folder = folder;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        // Called directly, so the folder's attributes are written when this closure runs, before
        // the returned scan async starts.
        new WriteFolderElement(recorder, folder).Invoke(null);
        // Every folder gets a fresh Workspace context built from false, the same user settings and
        // the same workspace definition.
        DirectoryContext context = DirectoryContext.NewWorkspace(
          new WorkspaceBinding<bool, FSharpOption<VsCodeSettings>, WorkspaceDefinition>(false, userSettings, codeWorkspace));
        // Returned unstarted; the caller runs it after the attributes above are written.
        return recorder.scanDirectoryContentsAsync(folder.FullPath, context);
      }
    }
  }
}
