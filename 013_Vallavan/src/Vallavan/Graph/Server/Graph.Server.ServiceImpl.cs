/*
 * Tears down a graph server service's backing state by dropping the SPARQL client, disposing the
 * graph client, optionally deleting the service's temp data directories and zeroing the node and
 * edge counters, reporting each stage to a progress observer. Errors from disposal or deletion are
 * logged rather than rethrown, so the reset always continues.
 */
using Microsoft.FSharp.Control;
using Serilog;
using Serilog.Core;
using Vallavan.Basis;
using Vallavan.Workspace;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ZString = Cysharp.Text.ZString;

namespace Vallavan.Graph.Server;

public partial class GraphServerService {

  public async Task DeactivateAndResetStatAsync(ObservableProgressInfo progress) {
    var timestamp = Stopwatch.GetTimestamp();
    this.sparqlClient = null;
    progress.Step("Removing custom graph client");
    try {
      // A null client, or a Value that is not IDisposable, skips disposal, but the field is still
      // cleared below.
      if (this.graphClient?.Value is IDisposable graphClient) {
        graphClient.Dispose();
      }
    }
    catch (Exception ex) {
      this.logger.Error(ex, "Error disposing graph client");
    }

    this.graphClient = null;

    progress.Step("Removing temp graph database files");

    if (EnvironmentVariables.DeleteTempGraphServerFiles) {
      try {
        var srcFilePath = Path.Combine(GraphServerEnv.resolveServiceDataPath(this.serviceId), "triples");
        var triplesJob = FSharpAsync.StartAsTask(Typex_IO_Types.DeleteDirectoryWithRetryAsync(srcFilePath, true, 5u, null, null), null, null);
        var dataFilePath = GraphServerEnv.resolveServiceDataPath(this.serviceId);
        var dataJob = FSharpAsync.StartAsTask(Typex_IO_Types.DeleteDirectoryWithRetryAsync(dataFilePath, true, 5u, null, null), null, null);
        // Both deletions run at the same time; after 3 seconds WaitAsync throws a
        // TimeoutException, which is logged, and the deletions keep running.
        await Task.WhenAll(triplesJob, dataJob).WaitAsync(TimeSpan.FromSeconds(3));
      }
      catch (Exception ex) {
        this.logger.Error(ex, "Error removing temp graph database files");
      }
    }
    else {
      this.logger.Warning("Due to the environment variable 'PRISM_AL_DELETE_TEMP_GRAPH_FILES' setting, temp files are not deleted");
    }

    // Interlocked makes each reset atomic against concurrent counter updates.
    Interlocked.Exchange(ref this.counter.nodeCount, 0);
    Interlocked.Exchange(ref this.counter.edgeCount, 0);

    progress.Step("Completed");

    var elapsed = Stopwatch.GetElapsedTime(timestamp);
    this.logger.Information("GraphServerService.DeactivateAndResetStatAsync completed in {Elapsed}", elapsed);
  }

}
