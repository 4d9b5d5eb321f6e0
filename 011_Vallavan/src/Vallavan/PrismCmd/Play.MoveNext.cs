using System;
using System.Diagnostics;
using System.IO;
using Microsoft.FSharp.Core;
using Vallavan.Workspace.Recorder;

namespace Vallavan.PrismCmd
{
  public static partial class Play
  {
    /// <summary>
    /// Where a replayed recording's pieces are, after WorkspacePlayer unpacked it: the workspace
    /// (its file when it had one) under "workspace", the package cache under "prism-PackageCache",
    /// and the user settings as "settings.json" when the recording had them.
    /// </summary>
    internal static Tuple<string, string, FSharpOption<string>> replayedLocations(string outputDirectory, WorkspacePlayer.PlaybackResult result)
    {
      string workspaceDir = Path.Combine(outputDirectory, "workspace");
      string target = WorkspacePlayer.CombinePath(workspaceDir, result.WorkspaceFile != null ? result.WorkspaceFile.Value : result.WorkspaceRoot);
      string packageCacheRoot = WorkspacePlayer.CombinePath(Path.Combine(outputDirectory, "prism-PackageCache"), result.PackageCacheRoot);
      string settings = Path.Combine(outputDirectory, "settings.json");
      return Tuple.Create(target, packageCacheRoot, File.Exists(settings) ? FSharpOption<string>.Some(settings) : null);
    }

    /// <summary>
    /// Opens the replayed workspace in the desktop program, with the package cache and the user settings
    /// of the recording set for that process only.
    /// </summary>
    internal static int openInPrism(string prismExeOverride, string target, string packageCacheRoot, FSharpOption<string> userSettingsPath)
    {
      FSharpOption<string> exe = resolvePrismExe(prismExeOverride);
      if (exe == null)
      {
        Console.Error.WriteLine("Desktop program executable not found; pass it with --prism-exe, or use --headless.");
        return (int)PrismCmdExit.GenericError;
      }
      var startInfo = new ProcessStartInfo(exe.Value);
      startInfo.ArgumentList.Add(target);
      startInfo.Environment["PRISM_AL_PACKAGE_CACHE_PATH"] = packageCacheRoot;
      if (userSettingsPath != null)
        startInfo.Environment["PRISM_AL_USER_SETTINGS_PATH"] = userSettingsPath.Value;
      Console.Out.WriteLine("Launching executable: " + exe.Value);
      System.Diagnostics.Process.Start(startInfo);
      return (int)PrismCmdExit.Ok;
    }

    internal partial struct PlayStateMachine
    {
      /// <summary>
      /// Unpacks the recording beside it (foo.wrec into foo/), then loads the replayed workspace
      /// here (--headless) or opens it in the desktop program.
      /// </summary>
      public void MoveNext()
      {
        try
        {
          if (ResumptionPoint == 0)
          {
            string full = Path.GetFullPath(recordingPath);
            outputDirectory = Path.Combine(Path.GetDirectoryName(full), Path.GetFileNameWithoutExtension(full));
            awaiter0 = WorkspacePlayer.playAsync(full, outputDirectory, cancellationToken).GetAwaiter();
            if (!awaiter0.IsCompleted)
            {
              ResumptionPoint = 1;
              Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter0, ref this);
              return;
            }
            ResumptionPoint = 1;
          }
          if (ResumptionPoint == 1)
          {
            WorkspacePlayer.PlaybackResult result = awaiter0.GetResult();
            awaiter0 = default;
            Console.Out.WriteLine("Recording replayed into: " + outputDirectory);
            var locations = replayedLocations(outputDirectory, result);
            if (!headless)
            {
              Data.MethodBuilder.SetResult(openInPrism(prismExeOverride, locations.Item1, locations.Item2, locations.Item3));
              return;
            }
            awaiter = runHeadlessAsync(locations.Item1, locations.Item2, locations.Item3, result.Options, cancellationToken).GetAwaiter();
            if (!awaiter.IsCompleted)
            {
              ResumptionPoint = 2;
              Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
              return;
            }
            ResumptionPoint = 2;
          }
          int code = awaiter.GetResult();
          awaiter = default;
          Data.MethodBuilder.SetResult(code);
        }
        catch (Exception error)
        {
          Console.Error.WriteLine("Play failed: " + error.Message);
          Data.MethodBuilder.SetResult((int)PrismCmdExit.GenericError);
        }
      }
    }
  }
}
