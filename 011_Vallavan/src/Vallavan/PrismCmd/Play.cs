/*
 * Builds the pieces of a command that plays back a recording: finding a VallavanPrism.exe, loading
 * a workspace headlessly to print symbol index counts, and starting the playback state machine
 * from parsed command-line values. The handler reads the recording argument and two options from a
 * ParseResult and passes them to playAsync, which fills a PlayStateMachine and starts it through
 * an AsyncTaskMethodBuilder. The headless load attaches a shared package cache and starts its
 * agent. It then builds a workspace startup context, waits for the symbol index, and disposes the
 * context before returning an exit code. The command and option properties forward to
 * WorkspaceCommandDefinitions, and CommandOverride also writes back to it.
 */
using System;
using System.CommandLine;
using System.CommandLine.Parsing;
using System.IO;
using DirectoryInfo = System.IO.DirectoryInfo;
using String = System.String;
using Microsoft.FSharp.Collections;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Serilog.Events;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;
using CommandDefinitions;

namespace Vallavan.PrismCmd
{
  [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
  public static partial class Play
  {
    /// <summary>
    /// Returns the override made absolute when it names an existing file. Otherwise it returns the
    /// first existing path from a fixed candidate list, or None when no candidate exists, so a
    /// blank or missing override falls through to the search.
    /// </summary>
    internal static FSharpOption<string> resolvePrismExe(string overrideExe)
    {
      if (!String.IsNullOrWhiteSpace(overrideExe) && File.Exists(overrideExe))
      return FSharpOption<string>.Some(Path.GetFullPath(overrideExe));
      else
      {
        // Looks in a folder beside the base directory, named after it plus "-windows". For
        // example, a base directory of C:\app\tool gives
        // C:\app\tool\..\tool-windows\VallavanPrism.exe.
        var local = Path.Combine(AppContext.BaseDirectory, "..", new DirectoryInfo(AppContext.BaseDirectory).Name + "-windows", "VallavanPrism.exe");
        var sibling = Path.Combine(PrismEnv.DevProjectsRoot, "Prism", "bin", "VallavanPrism.exe");
        var devPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft", "WindowsApps", "VallavanPrism.exe");
        // Candidates are tried in array order, so the copy in the base directory is used only when
        // the other three are absent; the found path is returned as built, without GetFullPath.
        return ListModule.TryFind(FileExistsFunc.Instance, ListModule.OfArray(new string[4]{local, sibling, devPath, Path.Combine(AppContext.BaseDirectory, "VallavanPrism.exe")}));
      }
    }

    /// <summary>
    /// Runs the core directly when there is no synchronization context and the default scheduler is
    /// current. Otherwise it runs the core on the thread pool, so its awaits do not resume on the
    /// caller's context.
    /// </summary>
    internal static Task<int> runHeadlessAsync(string workspaceTarget, string packageCacheRoot, FSharpOption<string> userSettingsPath, Vallavan.Workspace.Recorder.DataTypes.WorkspaceOptions recordedOptions, CancellationToken cancellationToken)
    {
      if (SynchronizationContext.Current == null && ReferenceEquals(TaskScheduler.Current, TaskScheduler.Default))
      {
        return runHeadlessCoreAsync(workspaceTarget, packageCacheRoot, userSettingsPath, recordedOptions, cancellationToken);
      }
      else
      {
        return Task.Run(() => runHeadlessCoreAsync(workspaceTarget, packageCacheRoot, userSettingsPath, recordedOptions, cancellationToken));
      }
    }

    private static async Task<int> runHeadlessCoreAsync(string workspaceTarget, string packageCacheRoot, FSharpOption<string> userSettingsPath, Vallavan.Workspace.Recorder.DataTypes.WorkspaceOptions recordedOptions, CancellationToken cancellationToken)
    {
      // Only warnings and more severe events are logged.
      Serilog.ILogger logger = Common.createLogger("", LogEventLevel.Warning);
      // The settings path travels through the process environment, so it affects the whole process
      // and stays set after this method returns.
      if (userSettingsPath != null)
      {
        Environment.SetEnvironmentVariable("PRISM_AL_USER_SETTINGS_PATH", userSettingsPath.Value);
      }

      SharedPackageCacheHandle cacheHandle = SharedPackageCache.attach(new SharedPackageCacheOptions(FilePath.New(new string[] { packageCacheRoot }), false, Synchronicity.Asynchronous, logger));
      // The cache agent is started before workspace startup, which is handed this agent.
      await FSharpAsync.StartImmediateAsTask(cacheHandle.Agent.StartAsync(), FSharpOption<CancellationToken>.None);

      // An existing directory is loaded as a folder; any other target, including a path that does
      // not exist, is treated as a workspace file read with relaxed strictness.
      WorkspaceSourceRef workspaceSource = Directory.Exists(workspaceTarget)
        ? WorkspaceSourceRef.NewDirectory(FilePath.New(new string[] { workspaceTarget }))
        : WorkspaceSourceRef.NewWorkspaceFile(FilePath.New(new string[] { workspaceTarget }), Strictness.Relaxed);
      FSharpValueOption<PackageResolutionDepth> recordedDepth = recordedOptions.PackageResolutionDepth;
      // Tag 1 means ValueSome. When the recording left the depth unset,
      // WorkspaceToPackageAndPropagated is used, and module resolution through the package cache
      // below defaults to off.
      PackageResolutionDepth packageResolutionDepth = (recordedDepth.Tag == 1) ? recordedDepth.Item : PackageResolutionDepth.WorkspaceToPackageAndPropagated;
      FSharpValueOption<bool> isResolvingModulesUsingPackageCache = recordedOptions.IsResolvingModulesUsingPackageCache;
      bool useCache = (isResolvingModulesUsingPackageCache.Tag == 1) ? isResolvingModulesUsingPackageCache.Item : false;

      int result;
      try
      {
        WorkspaceStartupContext context = await FSharpAsync.StartImmediateAsTask(
          WorkspaceStartup.CreateAdaptiveAsync(workspaceSource, cacheHandle.Agent, logger, null, null, null, FSharpOption<PackageResolutionDepth>.Some(packageResolutionDepth), FSharpOption<bool>.Some(useCache), null, null),
          FSharpOption<CancellationToken>.None);
        try
        {
          await FSharpAsync.StartImmediateAsTask(context.StartAsync(), FSharpOption<CancellationToken>.None);
          // Only this wait observes the cancellation token; a cancellation surfaces as an
          // exception, so the context is disposed and the catch below returns -1.
          ResetRef<WorkspaceSymbolIndex> loaded = await context.Completion.WaitAsync(cancellationToken);
          WorkspaceSymbolIndex index = loaded.Value;
          Console.Out.WriteLine("");
          Console.Out.WriteLine("Modules   : " + SeqModule.Length(index.AllModules));
          Console.Out.WriteLine("Objects   : " + SeqModule.Length(index.ObjectSymbols));
          Console.Out.WriteLine("CU errors : " + index.CompilationUnitErrorCount);
          Console.Out.WriteLine("Loaded successfully.");
          result = 0;
        }
        finally
        {
          // Runs whether or not the index loaded; an exception thrown while disposing also reaches
          // the outer catch.
          await disposeContextAsync(context, null);
        }
      }
      catch (Exception e)
      {
        // Context creation, loading and disposal all report failures here with exit code -1.
        // Failures while attaching or starting the cache happen before the try and are not caught
        // here.
        Console.Out.WriteLine("");
        Console.Error.WriteLine("Load failed:");
        reportException(e, 0);
        result = -1;
      }

      return result;
    }

    /// <summary>
    /// Copies the arguments into a state machine struct and starts it; the returned task is the
    /// builder's task and completes when the machine finishes.
    /// </summary>
    public static Task<int> playAsync(string recordingPath, string prismExeOverride, bool headless, CancellationToken cancellationToken)
    {
      PlayStateMachine stateMachine = default(PlayStateMachine);
      stateMachine.recordingPath = recordingPath;
      stateMachine.prismExeOverride = prismExeOverride;
      stateMachine.headless = headless;
      stateMachine.cancellationToken = cancellationToken;
      stateMachine.Data.MethodBuilder = AsyncTaskMethodBuilder<int>.Create();
      stateMachine.Data.MethodBuilder.Start(ref stateMachine);
      return stateMachine.Data.MethodBuilder.Task;
    }

    public static Command command {
      get {
        return WorkspaceCommandDefinitions.RunCommand;
      }
    }

    internal static Command PlayCommand {
      get {
        return WorkspaceCommandDefinitions.BuildCommand;
      }
    }

    internal static Command CommandOverride {
      get {
        return WorkspaceCommandDefinitions.TestCommand;
      }
      // Replaces the shared TestCommand, so every later reader of that property sees the new
      // value.
      set {
        WorkspaceCommandDefinitions.TestCommand = value;
      }
    }

    internal static Argument<string> RecordingArgument {
      get {
        return WorkspaceCommandDefinitions.TargetArgument;
      }
    }

    internal static Option<string> PrismExeOption {
      get {
        return WorkspaceCommandDefinitions.ConfigOption;
      }
    }

    internal static Option<bool> HeadlessOption {
      get {
        return WorkspaceCommandDefinitions.CheckOption;
      }
    }

    /// <summary>
    /// An F# function object wrapping File.Exists, shared through Instance so ListModule.TryFind
    /// can take it without a new allocation on each call.
    /// </summary>
    [Serializable]
    internal sealed class FileExistsFunc : FSharpFunc<string, bool>
    {
      internal FileExistsFunc()
      {
      }

      public override bool Invoke(string path)
      {
        return File.Exists(path);
      }

      internal static readonly FileExistsFunc Instance = new FileExistsFunc();
    }

    internal partial struct PlayStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<int>>
    {
      /// <summary>
      /// Holds the method builder whose task playAsync returns; ResumptionPoint records where
      /// execution continues after an await, and the awaiter fields keep the pending awaits.
      /// </summary>
      public TaskStateMachineData<int> Data;
      public int ResumptionPoint;
      public string recordingPath;
      public string prismExeOverride;
      public bool headless;
      public CancellationToken cancellationToken;
      public string outputDirectory;
      public TaskAwaiter<int> awaiter;
      public TaskAwaiter<Vallavan.Workspace.Recorder.WorkspacePlayer.PlaybackResult> awaiter0;

      public void SetStateMachine(IAsyncStateMachine state)
      {
        Data.MethodBuilder.SetStateMachine(state);
      }

      int IResumableStateMachine<TaskStateMachineData<int>>.ResumptionPoint
      {
        get { return ResumptionPoint; }
      }

      TaskStateMachineData<int> IResumableStateMachine<TaskStateMachineData<int>>.Data
      {
        get { return Data; }
        set { Data = value; }
      }
    }

    internal static class RecordingArgumentValidator
    {
      /// <summary>
      /// Zero tokens pass, one token must name an existing file, and more than one is an error.
      /// Existence is checked only at parse time.
      /// </summary>
      internal static void Invoke(ArgumentResult result)
      {
        switch (result.Tokens.Count)
        {
          case 0:
            return;
          case 1:
            Token token = result.Tokens[0];
            if (!File.Exists(token.Value))
            {
              result.AddError("Recording file not found: " + token.Value);
            }
            return;
          default:
            result.AddError("Unexpected multiple tokens for recording");
            return;
        }
      }
    }

    internal static class PlayCommandHandler
    {
      /// <summary>
      /// Values are looked up by the same shared argument and option instances that the properties
      /// above return; an option that was not given yields its default, such as false for headless.
      /// </summary>
      internal static Task<int> Invoke(ParseResult parseResult, CancellationToken cancellationToken)
      {
        string recordingPath = parseResult.GetValue<string>(RecordingArgument);
        string prismExeOverride = parseResult.GetValue<string>(PrismExeOption);
        bool headless = parseResult.GetValue<bool>(HeadlessOption);
        return playAsync(recordingPath, prismExeOverride, headless, cancellationToken);
      }
    }
  }
}
