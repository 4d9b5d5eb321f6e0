/*
 * Builds F# async computations, as hand-written closure classes, for a workspace recorder: loading
 * optional user settings, writing a traced element around an inner action, writing file content as
 * base64, and scanning a directory's files and subdirectories. Each class holds the values it
 * captures in fields, and its Invoke either returns a new FSharpAsync or drives an AsyncActivation
 * through AsyncPrimitives.Bind, TryWith or Success. The settings path shares one FSharpRef between
 * the step that stores the loaded settings and the step that reads them back, so the read must run
 * after the load. The traced paths open an Activity span, dispose it through
 * DefaultAsyncBuilder.Using, and record any exception on it before rethrowing. The static
 * constructor sets the recorder trace and DebugDepthHint that the traced steps check before they
 * start.
 */
#pragma warning disable
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using Vallavan.Workspace.Recorder;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using static Microsoft.FSharp.Core.Operators;
using static Vallavan.Workspace.Recorder.WorkspaceRecorderUtils;
using static Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions;
namespace PackageCacheAsync
{
  internal static partial class RecorderAsyncClosures
  {
    /// <summary>
    /// Trace source for this class, created once in the static constructor under the name
    /// "WorkspaceRecorderUtils".
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ATrace Tracer;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int InitCount;
    /// <summary>
    /// Runs once before first use of the class and sets shared state on WorkspaceRecorder that
    /// WriteElementStep and ScanDirectoryStep read later.
    /// </summary>
    static RecorderAsyncClosures()
    {
      Tracer = Vallavan.Basis.Tracers.atrace("WorkspaceRecorderUtils");
      WorkspaceRecorder.trace =
        new Trace<WorkspaceRecorder>(Vallavan.Basis.PrismActivitySources.activitySource);
      // The traced steps call FailStaticInit when they read a value below 1, so this write to 1
      // must come after trace is assigned for those steps to find it ready.
      Volatile.Write(ref WorkspaceRecorder.DebugDepthHint, 1);
      return;
    }
    [Serializable]
    internal sealed partial class SettingsLoader :
    FSharpFunc<Microsoft.FSharp.Core.Unit,
    FSharpAsync<FSharpOption<VsCodeSettings>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public WorkspaceRecorder @this;
      /// <summary>
      /// Starts from an empty ref, optionally binds a load step that fills it, then binds a delayed
      /// read of the ref. Example: if the settings file exists and deserializes to S, the result is
      /// Some S; if it is missing, the ref stays None and the result is None.
      /// </summary>
      public override
      FSharpAsync<FSharpOption<VsCodeSettings>>
      Invoke(Microsoft.FSharp.Core.Unit unitVar)
      {
        FSharpRef<FSharpOption<VsCodeSettings>> fSharpRef;
        FSharpAsync<Microsoft.FSharp.Core.Unit> fSharpAsync3;
        FilePath userSettingsPath;
        FSharpAsync<VsCodeSettings> fSharpAsync;
        FSharpAsync<Microsoft.FSharp.Core.Unit> fSharpAsync2;
        // A null FSharpOption is None, so the ref starts as "no settings" and stays that way
        // unless the load step runs.
        fSharpRef = new FSharpRef<FSharpOption<VsCodeSettings>>(null);
        userSettingsPath = @this.options.UserSettingsPath;
        // The existence check happens when Invoke builds the computation, not when the returned
        // async later runs.
        if (File.Exists(userSettingsPath.Name))
          {
            fSharpAsync = VsCodeSettingsSerializer.DeserializeAsync(@this.options.UserSettingsPath);
            fSharpAsync2 =
              AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new LoadUserSettingsStep(fSharpRef,
                                                                     fSharpAsync));
          }
        else
          {
            // With no file, the first stage is a no-op so the same bind-then-read shape still
            // applies.
            fSharpAsync2 = DefaultAsyncBuilder.Zero();
          }
        fSharpAsync3 = fSharpAsync2;
        // The read is wrapped in Delay so ReadResultStep looks at the ref only after the first
        // stage has finished; reading it eagerly here would always see None.
        return
          AsyncPrimitives.MakeAsync<FSharpOption<VsCodeSettings>>(new BindSettingsStep(fSharpAsync3,
                                                                   new ConstantAsync(DefaultAsyncBuilder.Delay<FSharpOption<VsCodeSettings>>(new ReadResultStep(fSharpRef)))));
      }
    }
    /// <summary>
    /// Continuation that ignores its unit argument and returns the stored computation, used as the
    /// second half of BindSettingsStep.
    /// </summary>
    [Serializable]
    internal sealed class ConstantAsync :
    FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<FSharpOption<VsCodeSettings>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<FSharpOption<VsCodeSettings>> computation2;
      [DebuggerNonUserCode]
      internal ConstantAsync(FSharpAsync<FSharpOption<VsCodeSettings>> _computation2)
      {
        computation2 = _computation2;
        return;
      }
      public override
      FSharpAsync<FSharpOption<VsCodeSettings>>
      Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        return computation2;
      }
    }
    /// <summary>
    /// Runs computation1 to completion and then continues with part2, which yields the final
    /// optional settings.
    /// </summary>
    [Serializable]
    internal sealed class BindSettingsStep :
    FSharpFunc<AsyncActivation<FSharpOption<VsCodeSettings>>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<FSharpOption<VsCodeSettings>>> part2;
      [DebuggerNonUserCode]
      internal BindSettingsStep(FSharpAsync<Microsoft.FSharp.Core.Unit> _computation1,
      FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<FSharpOption<VsCodeSettings>>> _part2)
      {
        computation1 = _computation1;
        part2 = _part2;
        return;
      }
      public override
      AsyncReturn
      Invoke(AsyncActivation<FSharpOption<VsCodeSettings>> ctxt)
      {
        return
          AsyncPrimitives.Bind<FSharpOption<VsCodeSettings>, Microsoft.FSharp.Core.Unit>(ctxt,
                                                                                  computation1,
                                                                                  part2);
      }
    }
    /// <summary>
    /// Continuation for the deserialize step that saves its result in the shared ref so
    /// ReadResultStep can pick it up.
    /// </summary>
    [Serializable]
    internal sealed class StoreSettingsResult :
    FSharpFunc<VsCodeSettings, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      public FSharpRef<FSharpOption<VsCodeSettings>> result;
      [DebuggerNonUserCode]
      internal StoreSettingsResult(FSharpRef<FSharpOption<VsCodeSettings>> _result)
      {
        result = _result;
        return;
      }
      public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(VsCodeSettings settings)
      {
        // Overwrites the ref's contents with Some settings, turning the default None into a loaded
        // value.
        result.contents = FSharpOption<VsCodeSettings>.Some(settings);
        return DefaultAsyncBuilder.Zero();
      }
    }
    /// <summary>
    /// Runs the deserialize computation and passes its VsCodeSettings to StoreSettingsResult.
    /// </summary>
    [Serializable]
    internal sealed class LoadUserSettingsStep :
    FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
      public FSharpRef<FSharpOption<VsCodeSettings>> result;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<VsCodeSettings> computation;
      [DebuggerNonUserCode]
      internal LoadUserSettingsStep(FSharpRef<FSharpOption<VsCodeSettings>> _result,
      FSharpAsync<VsCodeSettings> _computation)
      {
        result = _result;
        computation = _computation;
        return;
      }
      public override
      AsyncReturn
      Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
      {
        return
          AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, VsCodeSettings>(ctxt,
                                                                    computation,
                                                                    new StoreSettingsResult(result));
      }
    }
    /// <summary>
    /// Reads the shared ref when invoked, which the Delay in SettingsLoader arranges to happen
    /// after the load stage.
    /// </summary>
    [Serializable]
    internal sealed class ReadResultStep :
    FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<FSharpOption<VsCodeSettings>>>
    {
      public FSharpRef<FSharpOption<VsCodeSettings>> result;
      [DebuggerNonUserCode]
      internal ReadResultStep(FSharpRef<FSharpOption<VsCodeSettings>> _result)
      {
        result = _result;
        return;
      }
      public override
      FSharpAsync<FSharpOption<VsCodeSettings>>
      Invoke(Microsoft.FSharp.Core.Unit unitVar)
      {
        FSharpOption<VsCodeSettings> value;
        // The value is captured at this point; later writes to the ref do not change what
        // ReturnResultStep returns.
        value = result.contents;
        return
          AsyncPrimitives.MakeAsync<FSharpOption<VsCodeSettings>>(new ReturnResultStep(value));
      }
    }
    /// <summary>
    /// Completes the activation with a fixed optional settings value.
    /// </summary>
    [Serializable]
    internal sealed class ReturnResultStep :
    FSharpFunc<AsyncActivation<FSharpOption<VsCodeSettings>>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<VsCodeSettings> value;
      [DebuggerNonUserCode]
      internal ReturnResultStep(FSharpOption<VsCodeSettings> _value)
      {
        value = _value;
        return;
      }
      public override
      AsyncReturn
      Invoke(AsyncActivation<FSharpOption<VsCodeSettings>> ctxt)
      {
        return AsyncActivation<FSharpOption<VsCodeSettings>>.Success(ctxt, value);
      }
    }
    [Serializable]
    internal sealed partial class WriteElementStep : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public WorkspaceRecorder @this;
      public string name;
      public FSharpAsync<Microsoft.FSharp.Core.Unit> action;
      /// <summary>
      /// Opens a "WriteElementAsync" span and hands it to Using, so the span is disposed when the
      /// inner computation ends, whether it succeeds or fails.
      /// </summary>
      public override
      FSharpAsync<Microsoft.FSharp.Core.Unit>
      Invoke(Microsoft.FSharp.Core.Unit unitVar)
      {
        // Guards against running before the static constructor has set DebugDepthHint to 1.
        if (Volatile.Read(ref WorkspaceRecorder.DebugDepthHint) < 1)
          {
            FailStaticInit();
          }
        else
          {
          }
        Activity span;
        span = WorkspaceRecorder.trace.Info("WriteElementAsync");
        return
          DefaultAsyncBuilder.Using<Activity, Microsoft.FSharp.Core.Unit>(span,
                                                                   new WriteElementTraced(@this,
                                                                    name,
                                                                    action));
      }
    }
    /// <summary>
    /// Exception filter for TryWith: it records the exception on the span and rethrows, so it never
    /// returns a handler.
    /// </summary>
    [Serializable]
    internal sealed class RecordExceptionHandler :
    FSharpFunc<Exception, FSharpOption<FSharpAsync<Microsoft.FSharp.Core.Unit>>>
    {
      public Activity span;
      [DebuggerNonUserCode]
      internal RecordExceptionHandler(Activity _span)
      {
        span = _span;
        return;
      }
      public override
      FSharpOption<FSharpAsync<Microsoft.FSharp.Core.Unit>>
      Invoke(Exception ex)
      {
        Vallavan.Basis.Typex_OTel.SetError(span, ex);
        // Capture().Throw() rethrows the original exception with its stack trace kept; the next
        // line only satisfies the return type and is never reached.
        ExceptionDispatchInfo.Capture(ex).Throw();
        throw new System.Exception("Unreachable code detected.");
      }
    }
    /// <summary>
    /// Wraps a computation in TryWith so any exception it raises passes through
    /// RecordExceptionHandler before it propagates.
    /// </summary>
    [Serializable]
    internal sealed class TracedComputationStep :
    FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
      public Activity span;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
      [DebuggerNonUserCode]
      internal TracedComputationStep(Activity _span, FSharpAsync<Microsoft.FSharp.Core.Unit> _computation)
      {
        span = _span;
        computation = _computation;
        return;
      }
      public override
      AsyncReturn
      Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
      {
        return
          AsyncPrimitives.TryWith<Microsoft.FSharp.Core.Unit>(ctxt,
                                                       computation,
                                                       new RecordExceptionHandler(span));
      }
    }
    [Serializable]
    internal sealed partial class WriteElementTraced :
    FSharpFunc<Activity, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public WorkspaceRecorder @this;
      public string name;
      public FSharpAsync<Microsoft.FSharp.Core.Unit> action;
      /// <summary>
      /// Delays the element writing so the start-element call happens only when the traced
      /// computation runs inside TryWith, and exceptions from it are also recorded on the span.
      /// </summary>
      public override
      FSharpAsync<Microsoft.FSharp.Core.Unit>
      Invoke(Activity span)
      {
        FSharpAsync<Microsoft.FSharp.Core.Unit> fSharpAsync;
        fSharpAsync =
          DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new WriteStartElementStep(@this,
                                                                 name,
                                                                 action));
        return
          AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new TracedComputationStep(span, fSharpAsync));
      }
    }
    [Serializable]
    internal sealed partial class WriteStartElementStep :
    FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public WorkspaceRecorder @this;
      public string name;
      public FSharpAsync<Microsoft.FSharp.Core.Unit> action;
      /// <summary>
      /// Writes the start tag, then runs the action and closes the element through
      /// ActionThenEndStep.
      /// </summary>
      public override
      FSharpAsync<Microsoft.FSharp.Core.Unit>
      Invoke(Microsoft.FSharp.Core.Unit unitVar)
      {
        // Everything action writes to the writer lands inside this element. If action throws,
        // WriteEndElementStep is not reached and the element is left open.
        @this.writer.WriteStartElement(name);
        return
          AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new ActionThenEndStep(@this,
                                                                 action));
      }
    }
    [Serializable]
    internal sealed partial class WriteEndElementStep :
    FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public WorkspaceRecorder @this;
      /// <summary>
      /// Final stage of an element: closes the most recently opened element.
      /// </summary>
      public override
      FSharpAsync<Microsoft.FSharp.Core.Unit>
      Invoke(Microsoft.FSharp.Core.Unit _arg3)
      {
        @this.writer.WriteEndElement();
        return DefaultAsyncBuilder.Zero();
      }
    }
    [Serializable]
    internal sealed partial class ActionThenEndStep : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public WorkspaceRecorder @this;
      public FSharpAsync<Microsoft.FSharp.Core.Unit> action;
      /// <summary>
      /// Sequences the caller's action before WriteEndElementStep, so the end tag comes only after
      /// the action completes successfully.
      /// </summary>
      public override
      AsyncReturn
      Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
      {
        return
          AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit,
                               Microsoft.FSharp.Core.Unit>(ctxt,
                                                    action,
                                                    new WriteEndElementStep(@this));
      }
    }
    [Serializable]
    internal sealed partial class WriteFileContentStep :
    FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public WorkspaceRecorder @this;
      public WorkspaceRecorderFileContent content;
      /// <summary>
      /// Writes the content's hash and encoding through writeAttr, then its bytes as base64 text on
      /// the writer.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        @this.writeAttr("sha256", content.contentSha256);
        @this.writeAttr("encoding", "base64");
        // Calls writeAttr before WriteString, so the two values are written ahead of the text.
        // Example: bytes 0x01 0x02 0x03 become "AQID".
        @this.writer.WriteString(System.Convert.ToBase64String(content.contentBytes.Span));
        // Null is how the F# unit value is represented, so this stands for "no result".
        return null;
      }
    }
    /// <summary>
    /// Selects the workspace folders whose full path contains the given path.
    /// </summary>
    [Serializable]
    internal sealed class IsAncestorFolderPredicate : FSharpFunc<WorkspaceFolder, bool>
    {
      public FilePath path;
      [DebuggerNonUserCode]
      internal IsAncestorFolderPredicate(FilePath _path)
      {
        path = _path;
        return;
      }
      public override
      bool
      Invoke(WorkspaceFolder _arg5)
      {
        // Uses platform path comparison, so case sensitivity follows the host file system.
        return
          _arg5.folderFullPath.IsAncestorOf(path, PathComparison.Platform);
      }
    }
    [Serializable]
    internal sealed partial class ScanDirectoryStep : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public WorkspaceRecorder @this;
      public FilePath directoryPath;
      public DirectoryContext context;
      /// <summary>
      /// Opens a "ScanDirectoryContentsAsync" span for the scan and lets Using dispose it when the
      /// scan finishes.
      /// </summary>
      public override
      FSharpAsync<Microsoft.FSharp.Core.Unit>
      Invoke(Microsoft.FSharp.Core.Unit unitVar)
      {
        if (Volatile.Read(ref WorkspaceRecorder.DebugDepthHint) < 1)
          {
            FailStaticInit();
          }
        else
          {
          }
        Activity span;
        span = WorkspaceRecorder.trace.Info("ScanDirectoryContentsAsync");
        return
          DefaultAsyncBuilder.Using<Activity, Microsoft.FSharp.Core.Unit>(span,
                                                                   new ScanDirectoryTraced(@this,
                                                                    directoryPath,
                                                                    context));
      }
    }
    [Serializable]
    internal sealed partial class ScanDirectoryTraced : FSharpFunc<Activity, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public WorkspaceRecorder @this;
      public FilePath directoryPath;
      public DirectoryContext context;
      /// <summary>
      /// Computes facts about the directory, then builds a computation that handles its top-level
      /// files first and its subdirectories after.
      /// </summary>
      public override
      FSharpAsync<Microsoft.FSharp.Core.Unit>
      Invoke(Activity _arg6)
      {
        bool hasApp;
        FSharpValueOption<WorkspaceRecorderFileKind> directoryKind;
        FSharpAsync<Microsoft.FSharp.Core.Unit> files;
        FSharpAsync<Microsoft.FSharp.Core.Unit> directories;
        // True when the directory's top level holds at least one file that the predicate
        // recognizes as AppJson kind; it is passed on to the subdirectory scan.
        hasApp =
          WorkspaceRecorderUtils.containsFileKindsTop(directoryPath,
                                                       AppJsonKindPredicate.Instance);
        // The kind is taken from the parent directory's name. A path with no parent, where
        // TryParent is null (None), gets ValueNone instead of calling detectFileKind.
        directoryKind =
          (directoryPath.TryParent == null) ?
            FSharpValueOption<WorkspaceRecorderFileKind>.ValueNone :
            WorkspaceRecorderUtils.detectFileKind(directoryPath.TryParent.Value.Name);
        // Each file that scanFilesTop returns, filtered by the recorder's fileKindFilter, becomes
        // a (kind, path) pair handled by ReadFileEntryStep in sequence.
        files =
          DefaultAsyncBuilder.For<Tuple<WorkspaceRecorderFileKind, FilePath>>(WorkspaceRecorderUtils.scanFilesTop(directoryPath,
                                                                                                                @this.options.fileKindFilter),
                                                                               new ReadFileEntryStep(@this,
                                                                                context,
                                                                                directoryKind));
        // The subdirectory scan is delayed, so none of its work starts when this computation is
        // built.
        directories =
          DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new DirectoryScanAsync(@this,
                                                                 directoryPath,
                                                                 context,
                                                                 hasApp));
        // The file loop goes first, and the delayed directory scan is supplied as the next
        // computation.
        return
          AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new BindComputation(files,
                                                                 new ReturnComputation(directories)));
      }
    }
    /// <summary>
    /// Matches only the AppJson file kind, using F# generic equality.
    /// </summary>
    [Serializable]
    internal sealed class AppJsonKindPredicate : FSharpFunc<WorkspaceRecorderFileKind, bool>
    {
      [DebuggerNonUserCode]
      internal AppJsonKindPredicate()
      {
        return;
      }
      public override
      bool
      Invoke(WorkspaceRecorderFileKind _arg7)
      {
        return
          _arg7.Equals(WorkspaceRecorderFileKind.AppJson,
                       GenericEqualityComparer);
      }
      /// <summary>
      /// One shared instance, which needs no captured state.
      /// </summary>
      internal static readonly AppJsonKindPredicate Instance = new AppJsonKindPredicate();
    }
    [Serializable]
    internal sealed partial class ReadFileEntryStep :
    FSharpFunc<Tuple<WorkspaceRecorderFileKind, FilePath>, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// Recorder whose writer and options the file entry step works with.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public WorkspaceRecorder @this;
      /// <summary>
      /// Directory context passed down from the scan for each file entry.
      /// </summary>
      public DirectoryContext context;
      /// <summary>
      /// Kind detected from the parent directory's name, or ValueNone for a directory with no
      /// parent.
      /// </summary>
      public FSharpValueOption<WorkspaceRecorderFileKind> directoryKind;
    }
  }
}
