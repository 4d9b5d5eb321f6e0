/*
 * Walks a directory tree asynchronously and records each directory as a "Directory" element named
 * after its path, recursing only into subdirectories that contain any of the configured file
 * kinds. DirectoryScanAsync folds the current directory's app.json flag into the inherited
 * DirectoryContext, enumerates the immediate subdirectories and hands each one to
 * SubdirectoryScanner, which filters it and calls scanDirectoryAsync again. ScanDirectoryTraced2
 * wraps one directory's output in a "ScanDirectory" trace activity; DirectoryWriteAsync and
 * WriteDirectoryAttribute then write the element, its name attribute and its contents, in that
 * order. The Bind*, Zero* and Succeed* closures chain a unit computation into an async that
 * completes with unit. SettingsCachePathContinuation records a file against the package cache path
 * from VS Code settings, if one is set.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using App.PackageCacheMessages;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using Vallavan.Workspace.Recorder;
#nullable disable
namespace PackageCacheAsync
{
internal static partial class RecorderAsyncClosures
{
  internal sealed partial class SettingsCachePathContinuation : FSharpFunc<VsCodeSettings, FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    /// <summary>
    /// Receives the settings loaded by SettingsBindContinuation's computation and records the file
    /// only when a package cache path setting is present.
    /// </summary>
    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(VsCodeSettings vsCodeSettings)
    {
      FSharpOption<AlPackageCachePathSetting> fSharpOption = vsCodeSettings.AlPackageCachePath;
      // A null FSharpOption is F#'s None, so settings without a cache path yield an async that
      // completes immediately and records nothing.
      if (fSharpOption == null)
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      AlPackageCachePathSetting alPackageCachePathSetting = fSharpOption.Value;
      // The same filePath goes in as both path arguments.
      FSharpAsync<Microsoft.FSharp.Core.Unit> fSharpAsync = CompensationOps.RecordFileWithSettingAsync(this.@this, this.context, this.filePath, this.filePath, alPackageCachePathSetting);
      // Chains the recording into an async that finishes with unit once the recording has
      // completed.
      return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new RecorderAsyncClosures.BindZeroAsyncSequence(fSharpAsync));
    }
  }

  [Serializable]
  internal sealed partial class SettingsBindContinuation : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public WorkspaceRecorder @this;
    public DirectoryContext context;
    public FilePath filePath;
    /// <summary>
    /// This is the settings load that runs first; its result feeds SettingsCachePathContinuation.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<VsCodeSettings> computation;
    /// <summary>
    /// Binds the settings load to the continuation, so the file is recorded only after the settings
    /// are available and only in the activation context passed in.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, VsCodeSettings>(ctxt, this.computation, new RecorderAsyncClosures.SettingsCachePathContinuation(this.@this, this.context, this.filePath));
    }
  }

  /// <summary>
  /// Completes an activation with unit and does nothing else; it ends the sequence built by
  /// BindZeroAsyncSequence.
  /// </summary>
  [Serializable]
  internal sealed class ReturnUnitActivation : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal ReturnUnitActivation()
    {
    }

    /// <summary>
    /// F# represents unit as null, so passing null completes the activation with the unit result.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);

    /// <summary>
    /// Holds no state, so one shared instance is reused by every chain that needs it.
    /// </summary>
    internal static readonly RecorderAsyncClosures.ReturnUnitActivation Instance = new RecorderAsyncClosures.ReturnUnitActivation();
  }

  /// <summary>
  /// Turns the unit result of a finished computation into a new async that completes at once.
  /// </summary>
  [Serializable]
  internal sealed class ZeroAsyncFactory : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    [DebuggerNonUserCode]
    internal ZeroAsyncFactory()
    {
    }

    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg15) => AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(RecorderAsyncClosures.ReturnUnitActivation.Instance);

    internal static readonly RecorderAsyncClosures.ZeroAsyncFactory Instance = new RecorderAsyncClosures.ZeroAsyncFactory();
  }

  /// <summary>
  /// Runs a unit computation and then continues through ZeroAsyncFactory, so the whole async
  /// finishes with unit after the computation does and surfaces any failure from it.
  /// </summary>
  [Serializable]
  internal sealed class BindZeroAsyncSequence : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

    [DebuggerNonUserCode]
    internal BindZeroAsyncSequence(FSharpAsync<Microsoft.FSharp.Core.Unit> computation) => this.computation = computation;

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, RecorderAsyncClosures.ZeroAsyncFactory.Instance);
  }

  /// <summary>
  /// Completes the activation with unit; DelayedZeroAsync uses it as its final step.
  /// </summary>
  [Serializable]
  internal sealed class CompleteUnitActivation : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal CompleteUnitActivation()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);

    internal static readonly RecorderAsyncClosures.CompleteUnitActivation Instance = new RecorderAsyncClosures.CompleteUnitActivation();
  }

  /// <summary>
  /// Continuation factory for BindDelayedZeroAsync; it ignores its unit argument and returns an
  /// async that completes immediately.
  /// </summary>
  [Serializable]
  internal sealed class DelayedZeroAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    [DebuggerNonUserCode]
    internal DelayedZeroAsync()
    {
    }

    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg16) => AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(RecorderAsyncClosures.CompleteUnitActivation.Instance);

    internal static readonly RecorderAsyncClosures.DelayedZeroAsync Instance = new RecorderAsyncClosures.DelayedZeroAsync();
  }

  /// <summary>
  /// Runs the stored computation and then finishes with unit through DelayedZeroAsync.
  /// </summary>
  [Serializable]
  internal sealed class BindDelayedZeroAsync : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

    [DebuggerNonUserCode]
    internal BindDelayedZeroAsync(FSharpAsync<Microsoft.FSharp.Core.Unit> computation) => this.computation = computation;

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, RecorderAsyncClosures.DelayedZeroAsync.Instance);
  }

  /// <summary>
  /// Ends the chain built by EmptyAsync by completing the activation with unit.
  /// </summary>
  [Serializable]
  internal sealed class SucceedUnitActivation : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal SucceedUnitActivation()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);

    internal static readonly RecorderAsyncClosures.SucceedUnitActivation Instance = new RecorderAsyncClosures.SucceedUnitActivation();
  }

  /// <summary>
  /// Stateless continuation factory that yields an already-completing unit async; it is shared
  /// through Instance.
  /// </summary>
  [Serializable]
  internal sealed class EmptyAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    [DebuggerNonUserCode]
    internal EmptyAsync()
    {
    }

    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg17) => AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(RecorderAsyncClosures.SucceedUnitActivation.Instance);

    internal static readonly RecorderAsyncClosures.EmptyAsync Instance = new RecorderAsyncClosures.EmptyAsync();
  }

  /// <summary>
  /// Sequences the stored computation ahead of EmptyAsync, so the result is unit after the
  /// computation completes.
  /// </summary>
  [Serializable]
  internal sealed class BindEmptyAsync : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

    [DebuggerNonUserCode]
    internal BindEmptyAsync(FSharpAsync<Microsoft.FSharp.Core.Unit> computation) => this.computation = computation;

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, RecorderAsyncClosures.EmptyAsync.Instance);
  }

  [Serializable]
  internal sealed partial class DirectoryScanAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public WorkspaceRecorder @this;
    public FilePath directoryPath;
    public DirectoryContext context;
    /// <summary>
    /// True when the directory being scanned contains an app.json; it is folded into the context
    /// that its subdirectories inherit.
    /// </summary>
    public bool directoryContainsAppJson;

    /// <summary>
    /// Builds the context the children inherit and returns an async loop over the immediate
    /// subdirectories.
    /// </summary>
    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      DirectoryContext directoryContext;
      // Only the Directory and Workspace cases carry an app.json flag that can be updated; the
      // other tags are passed on as they are.
      switch (this.context.Tag)
      {
        case 0:
          DirectoryContext.Directory directory = (DirectoryContext.Directory) this.context;
          DirectoryBinding<bool, FilePath, FSharpOption<VsCodeSettings>> tuple3 = directory.item;
          FilePath path = tuple3.Path;
          // The flag is a logical OR of the inherited value and directoryContainsAppJson: for
          // example, inherited false with directoryContainsAppJson true gives true, and once true
          // it stays true for the whole subtree; path and settings are copied unchanged.
          directoryContext = DirectoryContext.NewDirectory(new DirectoryBinding<bool, FilePath, FSharpOption<VsCodeSettings>>(tuple3.IsAppJsonContext ? tuple3.IsAppJsonContext : this.directoryContainsAppJson, path, tuple3.Settings));
          break;
        // Tags 2 and 3 carry no flag to update, so the same context object is reused.
        case 2:
        case 3:
          directoryContext = this.context;
          break;
        // Same OR rule as the Directory case, rebuilt around the existing workspace definition and
        // settings.
        case 1:
        default:
          DirectoryContext.Workspace workspace = (DirectoryContext.Workspace) this.context;
          WorkspaceBinding<bool, FSharpOption<VsCodeSettings>, WorkspaceDefinition> tuple3_1 = workspace.item;
          WorkspaceDefinition workspace1 = tuple3_1.Workspace;
          directoryContext = DirectoryContext.NewWorkspace(new WorkspaceBinding<bool, FSharpOption<VsCodeSettings>, WorkspaceDefinition>(tuple3_1.IsAppJsonContext ? tuple3_1.IsAppJsonContext : this.directoryContainsAppJson, tuple3_1.Settings, workspace1));
          break;
      }
      DirectoryContext subcontext = directoryContext;
      // EnumerateDirectories lists only immediate children and does so lazily, so subdirectories
      // are read as the loop advances; deeper levels are reached through recursion in
      // SubdirectoryScanner.
      IEnumerable<string> strings = System.IO.Directory.EnumerateDirectories(this.directoryPath.Name);
      // The async For runs the subdirectory scans one after another, in enumeration order, and
      // each scan finishes before the next starts.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.For<string>(strings, new RecorderAsyncClosures.SubdirectoryScanner(this.@this, subcontext));
    }
  }

  internal sealed partial class SubdirectoryScanner : FSharpFunc<string, FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public WorkspaceRecorder @this;
    /// <summary>
    /// The already-merged context, shared by every sibling subdirectory of one parent.
    /// </summary>
    public DirectoryContext subcontext;

    /// <summary>
    /// Decides for one subdirectory path whether to recurse or skip it.
    /// </summary>
    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(string subdir)
    {
      // Wraps the full path returned by EnumerateDirectories as a single-segment FilePath.
      FilePath subdirPath = FilePath.New(new string[1]
      {
        subdir
      });
      // Subtrees with no file of any configured kind anywhere below them are skipped, so they
      // produce no "Directory" element.
      if (WorkspaceRecorderUtils.containsFileKindsRecurse(subdirPath, this.@this.options.FileKinds))
      {
        // Recursion: the child is scanned with the parent's merged context, and it merges its own
        // app.json flag in turn.
        FSharpAsync<Microsoft.FSharp.Core.Unit> fSharpAsync = this.@this.scanDirectoryAsync(subdirPath, this.subcontext);
        return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new RecorderAsyncClosures.BindZeroScan(fSharpAsync));
      }
      // Skipped subdirectories contribute an async that completes at once, which keeps the For
      // loop moving.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Final step of BindZeroScan's chain; it completes the activation with unit.
  /// </summary>
  [Serializable]
  internal sealed class SucceedScanActivation : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal SucceedScanActivation()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);

    internal static readonly RecorderAsyncClosures.SucceedScanActivation Instance = new RecorderAsyncClosures.SucceedScanActivation();
  }

  /// <summary>
  /// Shared, stateless factory that supplies the unit-completing async after a subdirectory scan.
  /// </summary>
  [Serializable]
  internal sealed class ZeroScanAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    [DebuggerNonUserCode]
    internal ZeroScanAsync()
    {
    }

    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg19) => AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(RecorderAsyncClosures.SucceedScanActivation.Instance);

    internal static readonly RecorderAsyncClosures.ZeroScanAsync Instance = new RecorderAsyncClosures.ZeroScanAsync();
  }

  /// <summary>
  /// Runs one recursive subdirectory scan and then finishes with unit through ZeroScanAsync, so
  /// exceptions from the scan still reach the enclosing loop.
  /// </summary>
  [Serializable]
  internal sealed class BindZeroScan : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

    [DebuggerNonUserCode]
    internal BindZeroScan(FSharpAsync<Microsoft.FSharp.Core.Unit> computation) => this.computation = computation;

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, RecorderAsyncClosures.ZeroScanAsync.Instance);
  }

  [Serializable]
  internal sealed partial class ScanDirectoryTraced2 : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public WorkspaceRecorder @this;
    public FilePath directoryPath;
    public DirectoryContext context;

    /// <summary>
    /// Wraps the directory output in a trace activity that stays open for the whole write.
    /// </summary>
    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      // A volatile read of DebugDepthHint below 1 makes FailStaticInit raise before any activity
      // is created.
      if (Volatile.Read(ref WorkspaceRecorder.DebugDepthHint) < 1)
        LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
      // The activity is created when this closure is invoked, so each directory scan gets its own
      // "ScanDirectory" activity.
      Activity info = WorkspaceRecorder.trace.Info("ScanDirectory");
      // Using disposes the activity once DirectoryWriteAsync's async finishes, whether it succeeds
      // or throws.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, Microsoft.FSharp.Core.Unit>(info, new RecorderAsyncClosures.DirectoryWriteAsync(this.@this, this.directoryPath, this.context));
    }
  }

  /// <summary>
  /// Completes with unit at the end of the BindTraceZero chain.
  /// </summary>
  [Serializable]
  internal sealed class SucceedTraceActivation : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal SucceedTraceActivation()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);

    internal static readonly RecorderAsyncClosures.SucceedTraceActivation Instance = new RecorderAsyncClosures.SucceedTraceActivation();
  }

  /// <summary>
  /// Stateless continuation factory used after the traced directory write, shared through Instance.
  /// </summary>
  [Serializable]
  internal sealed class ZeroTraceAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    [DebuggerNonUserCode]
    internal ZeroTraceAsync()
    {
    }

    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg22) => AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(RecorderAsyncClosures.SucceedTraceActivation.Instance);

    internal static readonly RecorderAsyncClosures.ZeroTraceAsync Instance = new RecorderAsyncClosures.ZeroTraceAsync();
  }

  /// <summary>
  /// Runs the element write and then finishes with unit through ZeroTraceAsync.
  /// </summary>
  [Serializable]
  internal sealed class BindTraceZero : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

    [DebuggerNonUserCode]
    internal BindTraceZero(FSharpAsync<Microsoft.FSharp.Core.Unit> computation) => this.computation = computation;

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, RecorderAsyncClosures.ZeroTraceAsync.Instance);
  }

  internal sealed partial class DirectoryWriteAsync : FSharpFunc<Activity, FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public WorkspaceRecorder @this;
    public FilePath directoryPath;
    public DirectoryContext context;

    /// <summary>
    /// The activity argument is not used here; Using in ScanDirectoryTraced2 owns it and disposes
    /// it.
    /// </summary>
    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Activity _arg20)
    {
      // Delay keeps the name attribute and the content scan from running until writeElementAsync
      // runs the body, rather than when this async is built.
      FSharpAsync<Microsoft.FSharp.Core.Unit> fSharpAsync1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new RecorderAsyncClosures.WriteDirectoryAttribute(this.@this, this.directoryPath, this.context));
      // The delayed body becomes the content of a "Directory" element.
      FSharpAsync<Microsoft.FSharp.Core.Unit> fSharpAsync2 = this.@this.writeElementAsync("Directory", fSharpAsync1);
      // Makes the element write finish with unit so that Using can dispose the activity
      // afterwards.
      return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new RecorderAsyncClosures.BindTraceZero(fSharpAsync2));
    }
  }

  internal sealed partial class WriteDirectoryAttribute : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public WorkspaceRecorder @this;
    public FilePath directoryPath;
    public DirectoryContext context;

    /// <summary>
    /// Writes the name attribute first and then the directory contents, so the name comes before
    /// anything the content scan writes inside the element.
    /// </summary>
    public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
    {
      string name1;
      // When ShortDirectoryNames is set, only the last path segment is used, for example "lib"
      // instead of the full path ending in "lib"; otherwise the full Name is written.
      if (this.@this.options.ShortDirectoryNames)
      {
        name1 = this.directoryPath.LastName.ToString();
      }
      else
      {
        name1 = this.directoryPath.Name;
      }
      this.@this.writeAttr("name", name1);
      // The contents are scanned with the same context that was passed to this directory, not a
      // re-merged one.
      FSharpAsync<Microsoft.FSharp.Core.Unit> fSharpAsync = this.@this.scanDirectoryContentsAsync(this.directoryPath, this.context);
      return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new RecorderAsyncClosures.AsyncBindToDeferred(fSharpAsync));
    }
  }

  /// <summary>
  /// Stateless activation that completes with unit; it is shared through Instance.
  /// </summary>
  [Serializable]
  internal sealed class SucceedWriteActivation : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal SucceedWriteActivation()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);

    internal static readonly RecorderAsyncClosures.SucceedWriteActivation Instance = new RecorderAsyncClosures.SucceedWriteActivation();
  }

  [Serializable]
  internal sealed partial class DeferredUnitAsyncFunc : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
  {
    [DebuggerNonUserCode]
    internal DeferredUnitAsyncFunc()
    {
    }
  }
}
}
