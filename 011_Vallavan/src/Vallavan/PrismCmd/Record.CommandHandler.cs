/*
 * Collects the parts of the record command: the resumable state machine behind recordAsync, two F#
 * function closures, validators for the workspace argument and the path options, the command
 * handler, and properties that return members of CacheCommandDefinitions. RecordCommandHandler
 * reads the parsed values through those properties and passes them to recordAsync, which copies
 * them into a new RecordStateMachine and starts it. Each property returns what
 * CacheCommandDefinitions holds at the moment it is read, and each setter replaces that member, so
 * the two classes share the same option objects.
 */
using System;
using System.CommandLine;
using System.CommandLine.Parsing;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using CommandDefinitions;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Basis;
using Vallavan.Workspace.Recorder;

namespace Vallavan.PrismCmd
{
  [CompilationMapping(SourceConstructFlags.Module)]
  [RequireQualifiedAccess]
  public static partial class Record
  {
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal partial struct RecordStateMachine
      :
        IAsyncStateMachine,
        IResumableStateMachine<TaskStateMachineData<int>>
    {
      /// <summary>
      /// Holds the task builder; recordAsync assigns it before Start, and the task it returns is
      /// this builder's task.
      /// </summary>
      public TaskStateMachineData<int> Data;

      /// <summary>
      /// Starts at zero because recordAsync creates the struct with default; it is exposed through
      /// the interface property below.
      /// </summary>
      public int ResumptionPoint;

      /// <summary>
      /// This field and the four after it receive recordAsync's parameters before the machine
      /// starts.
      /// </summary>
      public string workspacePath;

      public string outputPath;

      public string packageCachePath;

      public string userSettingsPath;

      public bool includeAlSources;

      /// <summary>
      /// Not set by recordAsync, so it starts null; like recorder and sidecarPath, it holds state
      /// kept across awaits.
      /// </summary>
      public string resolvedOutputPath;

      public WorkspaceRecorder recorder;

      /// <summary>
      /// The awaiter fields keep a pending await alive while the struct is suspended; awaiter1 is
      /// non-generic because its task has no result.
      /// </summary>
      public TaskAwaiter<Unit> awaiter;

      public TaskAwaiter<Unit> awaiter0;

      public string sidecarPath;

      public TaskAwaiter awaiter1;

      /// <summary>
      /// Forwards to the builder, as IAsyncStateMachine requires.
      /// </summary>
      public void SetStateMachine(IAsyncStateMachine state)
      {
        Data.MethodBuilder.SetStateMachine(state);
      }

      /// <summary>
      /// These explicit implementations expose ResumptionPoint and Data to IResumableStateMachine,
      /// next to the public fields of the same names.
      /// </summary>
      int IResumableStateMachine<TaskStateMachineData<int>>.ResumptionPoint
      {
        get
        {
          return ResumptionPoint;
        }
      }

      TaskStateMachineData<int> IResumableStateMachine<TaskStateMachineData<int>>.Data
      {
        get
        {
          return Data;
        }
        set
        {
          Data = value;
        }
      }
    }

    /// <summary>
    /// Wraps includeAlSources as an F# function from WorkspaceRecorderFileKind to bool, so the flag
    /// travels with the function value.
    /// </summary>
    [Serializable]
    internal sealed class IncludeFilePredicate : FSharpFunc<WorkspaceRecorderFileKind, bool>
    {
      public bool includeAlSources;

      [DebuggerNonUserCode]
      internal IncludeFilePredicate(bool includeAlSources)
      {
        this.includeAlSources = includeAlSources;
      }

      public override bool Invoke(
        WorkspaceRecorderFileKind kind
      )
      {
        // Only files of the kind with tag 4 depend on includeAlSources; every other kind is always
        // included.
        if (kind.Tag == 4)
          return includeAlSources;
        return true;
      }
    }

    [Serializable]
    internal sealed class OutputStreamFactory : FSharpFunc<Unit, Stream>
    {
      /// <summary>
      /// Fixed when the closure is created; every Invoke opens this same path.
      /// </summary>
      public string resolvedOutputPath;

      [DebuggerNonUserCode]
      internal OutputStreamFactory(string resolvedOutputPath)
      {
        this.resolvedOutputPath = resolvedOutputPath;
      }

      public override Stream Invoke(Unit unitVar0)
      {
        // Opens the stream only when invoked, so the output file is created when the recorder asks
        // for it.
        return Typex_IO_Types.OpenWriteTruncated(resolvedOutputPath);
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class WorkspaceArgumentValidator
    {
      /// <summary>
      /// An absent workspace is accepted here; a single token must name an existing file or
      /// directory.
      /// </summary>
      internal static void Invoke(ArgumentResult result)
      {
        switch (result.Tokens.Count)
        {
          case 0:
            return;
          case 1:
            Token token = result.Tokens[0];
            if
            (
              !(
                File.Exists(token.Value) ||
                Directory.Exists(token.Value)
              )
            )
            {
              result.AddError(
                string.Concat("Workspace not found: ", token.Value)
              );
              // Returning here keeps the single-token case away from the multiple-token error
              // below. For example, "ws" that is neither a file nor a directory gives "Workspace
              // not found: ws".
              return;
            }
            return;
        }
        // Reached for two or more tokens.
        result.AddError(
          "Unexpected multiple tokens for workspace"
        );
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class PackageCachePathValidator
    {
      /// <summary>
      /// Unlike the workspace, the package cache must be a directory; a file at that path is
      /// rejected.
      /// </summary>
      internal static void Invoke(OptionResult result)
      {
        // Zero tokens returns with no error; two or more fall out of the switch to the
        // multiple-token error.
        switch (result.Tokens.Count)
        {
          case 0:
            return;
          case 1:
            Token token = result.Tokens[0];
            if (!Directory.Exists(token.Value))
            {
              result.AddError(
                string.Concat(
                  "Package cache directory not found: ",
                  token.Value
                )
              );
              return;
            }
            return;
        }
        result.AddError(
          "Unexpected multiple tokens for package cache path"
        );
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class UserSettingsPathValidator
    {
      /// <summary>
      /// The user settings path must be an existing file; a directory is rejected.
      /// </summary>
      internal static void Invoke(OptionResult result)
      {
        switch (result.Tokens.Count)
        {
          case 0:
            return;
          case 1:
            Token token = result.Tokens[0];
            // For example, passing a settings folder gives "User settings file not found: "
            // followed by that path.
            if (!File.Exists(token.Value))
            {
              result.AddError(
                string.Concat(
                  "User settings file not found: ",
                  token.Value
                )
              );
              return;
            }
            return;
        }
        result.AddError(
          "Unexpected multiple tokens for user settings path"
        );
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class NeverFilter
    {
      /// <summary>
      /// Rejects every argument result.
      /// </summary>
      internal static bool Invoke(ArgumentResult _arg1)
      {
        return false;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class RecordCommandHandler
    {
      /// <summary>
      /// Reads every record option from the parse result and passes it unchanged to recordAsync.
      /// </summary>
      internal static Task<int> Invoke(
        ParseResult parseResult,
        CancellationToken cancellationToken
      )
      {
        // Values are read through the Record alias properties: for example, the workspace comes
        // from CacheCommandDefinitions.PackageArgument and the flag from ForceUpdateOption. These
        // are the instances the parsed command has to contain.
        string workspacePath = parseResult.GetValue<string>(Record.WorkspaceArgument);
        string outputPath = parseResult.GetValue<string>(Record.OutputPathOption);
        string packageCachePath = parseResult.GetValue<string>(Record.PackageCachePathOption);
        string userSettingsPath = parseResult.GetValue<string>(Record.UserSettingsPathOption);
        bool includeAlSources = parseResult.GetValue<bool>(Record.IncludeAlSourcesOption);
        return Record.recordAsync(
          workspacePath,
          outputPath,
          packageCachePath,
          userSettingsPath,
          includeAlSources,
          cancellationToken
        );
      }
    }

    /// <summary>
    /// Starts the resumable state machine; the returned task completes with the command's exit
    /// code.
    /// </summary>
    public static Task<int> recordAsync(
      string workspacePath,
      string outputPath,
      string packageCachePath,
      string userSettingsPath,
      bool includeAlSources,
      CancellationToken cancellationToken
    )
    {
      // default gives ResumptionPoint 0 and null state fields; the parameters are copied in before
      // the builder is set.
      RecordStateMachine stateMachine = default(RecordStateMachine);
      stateMachine.workspacePath = workspacePath;
      stateMachine.outputPath = outputPath;
      stateMachine.packageCachePath = packageCachePath;
      stateMachine.userSettingsPath = userSettingsPath;
      stateMachine.includeAlSources = includeAlSources;
      // The builder has to be set before Start, because Start runs the machine synchronously until
      // its first await.
      stateMachine.Data.MethodBuilder = AsyncTaskMethodBuilder<int>.Create();
      // The state machine is passed by ref so it runs on this copy; the task is read from the same
      // builder afterwards.
      stateMachine.Data.MethodBuilder.Start(ref stateMachine);
      return stateMachine.Data.MethodBuilder.Task;
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    public static Command command
    {
      get
      {
        // The property names differ from the CacheCommandDefinitions members they return, so go by
        // the target when tracing an option.
        return CacheCommandDefinitions.PullCommand;
      }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Command ReadCommand
    {
      get
      {
        // ReadCommand returns PushCommand and has no setter, so it reflects that member's value
        // each time it is read.
        return CacheCommandDefinitions.PushCommand;
      }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Command ReportCommand
    {
      get
      {
        return CacheCommandDefinitions.SyncCommand;
      }
      // The Override and ReportCommand setters write through to CacheCommandDefinitions, so a
      // change is seen by every reader of that member.
      set
      {
        CacheCommandDefinitions.SyncCommand = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Argument<string> WorkspaceArgument
    {
      get
      {
        // RecordCommandHandler reads this as the workspace path.
        return CacheCommandDefinitions.PackageArgument;
      }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> OutputPathOption
    {
      get
      {
        // RecordCommandHandler reads this as the output path.
        return CacheCommandDefinitions.RegistryOption;
      }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> OutputPathOverride
    {
      get
      {
        // OutputPathOverride returns CacheDirOption, not the RegistryOption that OutputPathOption
        // returns, so setting it leaves the option the handler reads unchanged.
        return CacheCommandDefinitions.CacheDirOption;
      }
      set
      {
        CacheCommandDefinitions.CacheDirOption = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> PackageCachePathOption
    {
      get
      {
        // RecordCommandHandler reads this as the package cache path.
        return CacheCommandDefinitions.VersionOption;
      }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> ReportPathOption
    {
      get
      {
        return CacheCommandDefinitions.ChannelOption;
      }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> ReportPathOverride
    {
      get
      {
        // Setting ReportPathOverride replaces MirrorOption only; ReportPathOption keeps returning
        // ChannelOption.
        return CacheCommandDefinitions.MirrorOption;
      }
      set
      {
        CacheCommandDefinitions.MirrorOption = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> UserSettingsPathOption
    {
      get
      {
        // RecordCommandHandler reads this as the user settings path.
        return CacheCommandDefinitions.TimeoutOption;
      }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> LogPathOption
    {
      get
      {
        // LogPathOption returns AuthTokenOption, which RecordCommandHandler does not read.
        return CacheCommandDefinitions.AuthTokenOption;
      }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> LogPathOverride
    {
      get
      {
        // Setting LogPathOverride replaces ProxyOption, not the member that LogPathOption returns.
        return CacheCommandDefinitions.ProxyOption;
      }
      set
      {
        CacheCommandDefinitions.ProxyOption = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<bool> IncludeAlSourcesOption
    {
      get
      {
        // RecordCommandHandler reads this as the include-AL-sources flag.
        return CacheCommandDefinitions.ForceUpdateOption;
      }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<bool> IncludeAlSourcesOverride
    {
      get
      {
        // Setting IncludeAlSourcesOverride replaces PruneOption; the handler keeps reading
        // ForceUpdateOption.
        return CacheCommandDefinitions.PruneOption;
      }
      set
      {
        CacheCommandDefinitions.PruneOption = value;
      }
    }
  }
}
