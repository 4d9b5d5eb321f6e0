/*
 * Starts a code graph service for a workspace symbol index behind a console progress display, and
 * cleans up its on-disk data. getCodeGraphAsync returns a deferred F# async that makes a fresh
 * service id, derives that service's data path, and creates a triples folder inside it. It then
 * builds the service, registers it with the supervisor and starts it, passing the start and
 * translation-error steps to binder types. The triples folder is removed when the Using scope
 * ends, unless an environment variable turns that off. configureGraphServerEvents separately
 * deletes a service's whole data directory once the supervisor reports that it is shutting down.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Spectre.Console;
using Vallavan.Basis;
using Vallavan.Basis.Cleanup;
using Vallavan.FileSystem;
using Vallavan.Graph;
using Vallavan.Graph.Server;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Workspace;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Vallavan.PrismCmd
{
  public static partial class Report
  {
    private static void configureGraphServerEvents(
        ICodeGraphServiceSupervisor graphServiceSupervisor, ILogger logger)
    {
      var eventDelegate = new FSharpHandler<CodeGraphServiceSupervisorEvent>((sender, change) =>
      {
        switch (change.Event.Status.Tag)
        {
          // Only the ShuttingDown status is handled; every other status leaves the switch without
          // doing anything.
          case CodeGraphServiceStatus.Tags.ShuttingDown:
            {
              var userTempDir = GraphServerEnv.resolveServiceDataPath(change.ServiceId);
              logger.Information("Graph service shutdown, cleaning up temporary directory at:\n{GraphServerServiceTemp}", userTempDir);

              try
              {
                // The 5u and one-second arguments bound how many times the delete is retried and
                // how long it waits between tries.
                var cleanup = Typex_IO_Types.DeleteDirectoryWithRetryAsync(userTempDir, true, 5u, FSharpOption<TimeSpan>.Some(TimeSpan.FromSeconds(1)), null);
                // This runs synchronously, so the event handler blocks until the delete finishes;
                // a failure is only logged and does not propagate to the supervisor.
                FSharpAsync.RunSynchronously(cleanup, null, null);
              }
              catch (Exception ex)
              {
                logger.Warning(ex, "Failed to delete temporary directory");
              }
              break;
            }
        }
      });

      graphServiceSupervisor.ServiceChanged += eventDelegate;
    }

    private static FSharpAsync<ICodeGraphService> getCodeGraphAsync(
        ICodeGraphServiceSupervisor supervisor,
        WorkspaceSymbolIndex symbols,
        ILogger logger,
        bool isStrict
    )
    {
      var asyncBuilder = ExtraTopLevelOperators.DefaultAsyncBuilder;
      // Because of Delay, nothing runs until the returned async is started, so each run gets its
      // own Ulid-based id and data path.
      return asyncBuilder.Delay(FuncConvert.FromFunc(() =>
      {
        var graphServiceId = CodeGraphServiceId.NewCodeGraphServiceId(Ulid.NewUlid());
        var graphServiceDataPath = GraphServerEnv.resolveServiceDataPath(graphServiceId);
        var triplePath = Path.Combine(graphServiceDataPath, "triples");
        // The disposal runs when the Using scope ends, whether the graph start succeeds or fails.
        // The delete is launched with Start and not awaited.
        var dispose = Disposable.Sync(FuncConvert.FromAction(() =>
        {
          if (EnvironmentVariables.DeleteTempGraphServerFiles)
          {
            var cleanup = Typex_IO_Types.DeleteDirectoryWithRetryAsync(triplePath, true, 5u, null, null);
            FSharpAsync.Start(cleanup, null);
          }
          else
          {
            logger.Warning("Due to the environment variable '" + "PRISM_AL_DELETE_TEMP_GRAPH_FILES" + "' setting, temp files are not deleted");
          }
        }));

        return asyncBuilder.Using(dispose, FuncConvert.FromFunc((IDisposable _arg2) =>
        {
          // The folder is created inside the Using scope, so the disposal above covers it even if
          // the start fails.
          var triplesDir = Directory.CreateDirectory(triplePath);
          var graphAsync = FSharpAsync.AwaitTask(AnsiConsole.Progress()
               .Columns(ProgressColumns().ToArray())
               .StartAsync(ctx => FSharpAsync.StartAsTask(asyncBuilder.Delay(FuncConvert.FromFunc(() =>
               {
                 var startingTask = ctx.AddTask("Starting code graph service", true, 100);
                 // A MaxValue of 1 replaces the 100 given to AddTask, so progress reported to this
                 // task counts against 1.
                 startingTask.MaxValue = 1;

                 ICodeGraphService graph = GraphServerService.New(
                      new GraphServerServiceOptions(
                          symbols.FileProvider,
                          FilePath.New(symbols.FileProvider.Address.LocalPath),
                          symbols,
                          FSharpOption<JavaRuntimeSettings>.Some(new JavaRuntimeSettings(null, FSharpOption<uint>.Some(4000u), false)),
                          FSharpOption<JavaRuntimeSettings>.Some(new JavaRuntimeSettings(null, FSharpOption<uint>.Some(2000u), false)),
                          logger
                      ),
                      // The service runs under the run's id, so its data is the data path above.
                      FSharpOption<CodeGraphServiceId>.Some(graphServiceId)
                  );

                 // The service is supervised before StartAsync, so the supervisor receives status
                 // changes from the start onward, including the shutdown cleanup above.
                 supervisor.Supervise(graph);

                 var graphDetail = CodeGraphDetail.Full;
                 var progress = new Progress<CodeGraphStartProgressInfo>(new ProgressUpdateHandler(startingTask).Invoke);

                 var startAsync = graph.StartAsync(graphDetail, progress);
                 return AsyncPrimitives.MakeAsync<ICodeGraphService>(new BindServiceAsync(startingTask, graph, startAsync));
               })), null, null)));

          // The progress display's task becomes graphAsync, and the final async is built from it
          // together with the isStrict flag. It is still inside the Using scope, so the triples
          // cleanup waits for it.
          return AsyncPrimitives.MakeAsync<ICodeGraphService>(new BindTranslationErrorsAsync(symbols, logger, isStrict, graphAsync));
        }));
      }));
    }

    private static IEnumerable<ProgressColumn> ProgressColumns()
    {
      yield return new TaskDescriptionColumn();
      yield return new ProgressBarColumn();
      yield return new PercentageColumn();
      yield return new ElapsedTimeColumn();
      // The description column is added twice, so it appears at both ends of each progress row.
      yield return new TaskDescriptionColumn();
    }

    internal sealed partial class ProgressUpdateHandler
    {
      /// <summary>
      /// This is the progress task that start-progress reports are written to. It is shared with
      /// the progress display created in getCodeGraphAsync.
      /// </summary>
      public ProgressTask startingTask;

      public ProgressUpdateHandler(ProgressTask startingTask)
      {
        this.startingTask = startingTask;
      }
    }
  }
}
