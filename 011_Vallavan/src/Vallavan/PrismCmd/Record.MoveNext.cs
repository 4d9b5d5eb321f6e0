/*
 * Records a workspace into a recording file and then writes a redaction report beside it, always
 * giving an exit code instead of throwing. The method is a resumable state machine. At
 * ResumptionPoint 0 it resolves the paths, prepares the package cache, builds the recorder and
 * starts the recording. At 1 it takes the recording's result and starts the report write. At 2 it
 * takes that write's result and prints both paths. resolvedOutputPath, recorder and sidecarPath
 * are fields because they must outlive a suspension.
 */
using System;
using System.IO;
using Microsoft.FSharp.Control;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using Vallavan.Workspace.Recorder;

namespace Vallavan.PrismCmd
{
  public static partial class Record
  {
    internal partial struct RecordStateMachine
    {
      /// <summary>
      /// Records the workspace (a .code-workspace file or a folder) into the output file, then
      /// writes the redaction report beside it.
      /// </summary>
      public void MoveNext()
      {
        try
        {
          if (ResumptionPoint == 0)
          {
            string workspaceFull = Path.GetFullPath(workspacePath ?? Directory.GetCurrentDirectory());
            // With no output path, the name comes from the workspace's last segment and the file
            // goes in the current folder: "/src/app/" is trimmed to "/src/app" and gives
            // "app.prismrec". Without the trim, the file name part of the path would be empty.
            resolvedOutputPath = Path.GetFullPath(string.IsNullOrWhiteSpace(outputPath)
              ? Path.GetFileNameWithoutExtension(Path.TrimEndingDirectorySeparator(workspaceFull)) + ".prismrec"
              : outputPath);
            string cachePath = !string.IsNullOrWhiteSpace(packageCachePath)
              ? packageCachePath
              : EnvironmentVariables.PackageCachePathOverride.IsValueSome
                ? EnvironmentVariables.PackageCachePathOverride.Value
                : PackageConstants.DefaultPackageCacheDirectory;
            // Made (with its schema marker) as the cache attach of dump makes it: a new user has none yet.
            PackageCacheSchema.ensureCompatible(Path.GetFullPath(cachePath), Serilog.Log.Logger);
            string settingsPath = !string.IsNullOrWhiteSpace(userSettingsPath) ? userSettingsPath : PrismEnv.UserSettingsPath;
            recorder = new WorkspaceRecorder(new WorkspaceRecorderOptions(
              new IncludeFilePredicate(includeAlSources),
              new OutputStreamFactory(resolvedOutputPath),
              FilePath.New(Path.GetFullPath(cachePath)),
              FilePath.New(Path.GetFullPath(settingsPath)),
              true,
              false));
            // An existing file is recorded as a workspace file; any other path is recorded as a
            // folder.
            FSharpAsync<Microsoft.FSharp.Core.Unit> recording = File.Exists(workspaceFull)
              ? recorder.RecordWorkspaceAsync(FilePath.New(workspaceFull))
              : recorder.RecordDirectoryAsync(FilePath.New(workspaceFull));
            awaiter = FSharpAsync.StartAsTask(recording, null, null).GetAwaiter();
            if (!awaiter.IsCompleted)
            {
              // The point is set before suspending so that the continuation enters the next block;
              // when the task has already completed, the code falls through within this call.
              ResumptionPoint = 1;
              Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
              return;
            }
            ResumptionPoint = 1;
          }
          if (ResumptionPoint == 1)
          {
            awaiter.GetResult();
            awaiter = default;
            sidecarPath = resolvedOutputPath + ".redactions.txt";
            // The report reads recorder.RedactionResults, so it must come after the finished
            // recording; the sidecar is named like "app.prismrec.redactions.txt".
            awaiter1 = File.WriteAllTextAsync(sidecarPath, WorkspaceRecorderRedaction.formatReport(resolvedOutputPath, recorder.RedactionResults)).GetAwaiter();
            if (!awaiter1.IsCompleted)
            {
              ResumptionPoint = 2;
              Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter1, ref this);
              return;
            }
            ResumptionPoint = 2;
          }
          awaiter1.GetResult();
          awaiter1 = default;
          Console.Out.WriteLine("Recording written to: " + resolvedOutputPath);
          Console.Out.WriteLine("Redaction report written to: " + sidecarPath);
          Data.MethodBuilder.SetResult((int)PrismCmdExit.Ok);
        }
        catch (Exception error)
        {
          Console.Error.WriteLine("Record failed: " + error.Message);
          // A failure at any stage ends with GenericError as the result, never with a faulted
          // task.
          Data.MethodBuilder.SetResult((int)PrismCmdExit.GenericError);
        }
      }
    }
  }
}
