using System;
using System.Threading;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol;
using Microsoft.FSharp.Core;
using System.Threading.Tasks;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
  [CompilationMapping(SourceConstructFlags.Module)]
  [RequireQualifiedAccess]
  public static class McpStartupReadiness
  {
    /// <summary>Loading hint while the workspace symbol index is not available yet.</summary>
    [Literal]
    public const string GraphWaitingHint = "waiting for workspace symbol index";

    [Literal]
    public const string GraphBuildingHint = "building procedural code graph";

    [Literal]
    public const string GraphRebuildingHint = "rebuilding procedural code graph";

    /// <summary>Reported when a reopen finished without installing a new workspace snapshot.</summary>
    [Literal]
    public const string ReopenInstalledNothingMessage = "The workspace reopen finished without installing a new workspace snapshot: the reload failed during indexing or was cancelled. The previous workspace is closed; retry reload_workspace.";

    [Literal]
    public const string WorkspaceClosedMessage = "The workspace this MCP server was serving has been closed.";

    /// <summary>Symbol index is ready: Available with a provisional snapshot; the code graph is reported as building.</summary>
    public static void symbolIndexReady(McpWorkspaceProvider workspaceProvider, McpCodeGraphProvider codeGraphProvider, WorkspaceSymbolIndex symbols)
    {
      // The snapshot is swapped in before availability is written as Available, so a reader that
      // sees Available also finds a snapshot. Its graph is None until codeGraphReady installs one.
      Interlocked.Exchange(ref workspaceProvider.snapshot, FSharpOption<WorkspaceSnapshot>.Some(new WorkspaceSnapshot(symbols, (FSharpOption<ICodeGraphService>)null)));
      Volatile.Write(ref workspaceProvider.availability, WorkspaceAvailability.Available);
      codeGraphProvider.explicitState = FSharpValueOption<CodeGraphAvailability>.NewValueSome(CodeGraphAvailability.NewLoading(McpStartupReadiness.GraphBuildingHint, null));
    }

    public static void reloadStarted(McpCodeGraphProvider codeGraphProvider)
    {
      // During a reload the graph waits on a new symbol index, so the waiting hint is shown until
      // symbolIndexReady switches it to building.
      codeGraphProvider.explicitState = FSharpValueOption<CodeGraphAvailability>.NewValueSome(CodeGraphAvailability.NewLoading(McpStartupReadiness.GraphWaitingHint, null));
    }

    public static void reloadFailed(McpGraphServiceProvider graphProvider, McpCodeGraphProvider codeGraphProvider, string error)
    {
      CodeGraphAvailability state;
      // A graph service that survived the failed reload keeps the graph Active; only when none is
      // left does the error surface as Failed.
      if ((object)graphProvider.Service != null)
      {
        state = CodeGraphAvailability.Active;
        codeGraphProvider.explicitState = FSharpValueOption<CodeGraphAvailability>.NewValueSome(state);
      }
      else
      {
        state = CodeGraphAvailability.NewFailed(error);
        codeGraphProvider.explicitState = FSharpValueOption<CodeGraphAvailability>.NewValueSome(state);
      }
    }

    /// <summary>Resolve the reopen from the final provider state: Ok with the current snapshot if it differs from the one held before the reopen; otherwise the graph provider is cleared and the workspace is reported as failed.</summary>
    public static FSharpResult<WorkspaceSnapshot, string> hostReopenCompleted(McpWorkspaceProvider workspaceProvider, McpGraphServiceProvider graphProvider, FSharpOption<WorkspaceSnapshot> before)
    {
      FSharpOption<WorkspaceSnapshot> current = Volatile.Read(ref workspaceProvider.snapshot);
      FSharpOption<WorkspaceSnapshot> result =
        current == null
          ? null
          : (before != null && ReferenceEquals(before.Value, current.Value)
              ? null
              : FSharpOption<WorkspaceSnapshot>.Some(current.Value));
      if (result != null)
        return FSharpResult<WorkspaceSnapshot, string>.NewOk(result.Value);

      // On failure the resolver, direct service and status hint are all cleared, so later reads
      // cannot fall back to a graph from the closed workspace.
      graphProvider.resolver = null;
      graphProvider.directService = null;
      graphProvider.statusHint = null;
      // Availability is set to Failed before the Error is returned, so callers polling
      // availability see the same message as the result.
      Volatile.Write(ref workspaceProvider.availability, WorkspaceAvailability.NewFailed(McpStartupReadiness.ReopenInstalledNothingMessage));
      return FSharpResult<WorkspaceSnapshot, string>.NewError(McpStartupReadiness.ReopenInstalledNothingMessage);
    }

    /// <summary>Host indexed a new workspace: Available with provisional snapshot and no graph service.</summary>
    public static void hostWorkspaceOpened(McpWorkspaceProvider workspaceProvider, WorkspaceSymbolIndex symbols)
    {
      Interlocked.Exchange(ref workspaceProvider.snapshot, FSharpOption<WorkspaceSnapshot>.Some(new WorkspaceSnapshot(symbols, (FSharpOption<ICodeGraphService>)null)));
      Volatile.Write(ref workspaceProvider.availability, WorkspaceAvailability.Available);
    }

    /// <summary>Host decided to post a fresh graph build: the status hint becomes Provisioning.</summary>
    public static void hostGraphBuildDue(McpGraphServiceProvider graphProvider)
    {
      // Only a hint; hostGraphBuildSettled clears it if the build publishes no service.
      graphProvider.statusHint = FSharpOption<CodeGraphStatus>.Some(CodeGraphStatus.Provisioning);
    }

    /// <summary>Graph build landed without publishing a service: the status hint is cleared.</summary>
    public static void hostGraphBuildSettled(McpGraphServiceProvider graphProvider)
    {
      graphProvider.statusHint = null;
    }

    /// <summary>Workspace closed: every workspace tool reports this until the next open.</summary>
    public static void hostWorkspaceClosed(McpWorkspaceProvider workspaceProvider)
    {
      // Availability turns Failed before the snapshot is cleared, so a reader that finds no
      // snapshot already sees the closed message instead of a stale Available.
      Volatile.Write(ref workspaceProvider.availability, WorkspaceAvailability.NewFailed(McpStartupReadiness.WorkspaceClosedMessage));
      Interlocked.Exchange(ref workspaceProvider.snapshot, (FSharpOption<WorkspaceSnapshot>)null);
    }

    /// <summary>Code graph build completed: fresh snapshot with graph service, graph is Active.</summary>
    public static void codeGraphReady(McpWorkspaceProvider workspaceProvider, McpGraphServiceProvider graphProvider, McpCodeGraphProvider codeGraphProvider, WorkspaceSymbolIndex symbols, ICodeGraphService graphService)
    {
      // directService is set before the snapshot is published, so a snapshot carrying this graph
      // service never appears while the provider still reports the old one.
      graphProvider.directService = FSharpOption<ICodeGraphService>.Some(graphService);
      Interlocked.Exchange(ref workspaceProvider.snapshot, FSharpOption<WorkspaceSnapshot>.Some(new WorkspaceSnapshot(symbols, FSharpOption<ICodeGraphService>.Some(graphService))));
      Volatile.Write(ref workspaceProvider.availability, WorkspaceAvailability.Available);
      codeGraphProvider.explicitState = FSharpValueOption<CodeGraphAvailability>.NewValueSome(CodeGraphAvailability.Active);
    }

    /// <summary>Grace before disposing a superseded service: snapshots captured just before supersession may still read it.</summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static TimeSpan RetireGrace
    {
      get
      {
        return global::Telemetry.RetireTiming.RetireGraceSpan;
      }
    }

    public static async Task discardCodeGraphAsync(FSharpFunc<Exception, Unit> onError, ICodeGraphService service)
    {
      try
      {
        // The service must implement IAsyncDisposable; otherwise the cast throws and the exception
        // goes to onError like any disposal failure.
        await ((IAsyncDisposable)service).DisposeAsync();
      }
      catch (Exception ex)
      {
        // Failures are passed to onError instead of rethrown, so a faulted disposal never faults
        // the retire task.
        onError.Invoke(ex);
      }
    }

    /// <summary>Code graph superseded; publish Loading with the rebuilding hint and retire the old service after a grace.</summary>
    public static Task codeGraphSuperseded(McpGraphServiceProvider graphProvider, McpCodeGraphProvider codeGraphProvider, TimeSpan grace, FSharpFunc<Exception, Unit> onRetireError)
    {
      // Read the effective service before clearing directService, because Service may resolve
      // through directService and would come back empty once it is cleared.
      FSharpOption<ICodeGraphService> previous = graphProvider.Service;
      graphProvider.directService = null;
      codeGraphProvider.explicitState = FSharpValueOption<CodeGraphAvailability>.NewValueSome(CodeGraphAvailability.NewLoading(McpStartupReadiness.GraphRebuildingHint, null));
      // Only the old service is retired; if no service was installed, nothing is awaited and a
      // completed task comes back.
      return previous != null ? retireAfterGraceAsync(grace, onRetireError, previous.Value) : Task.CompletedTask;
    }

    /// <summary>Code graph reloaded: swap in graph-bearing snapshot and retire the old service after a grace.</summary>
    public static Task codeGraphReloaded(McpWorkspaceProvider workspaceProvider, McpGraphServiceProvider graphProvider, McpCodeGraphProvider codeGraphProvider, TimeSpan grace, FSharpFunc<Exception, Unit> onRetireError, WorkspaceSnapshot snapshot, ICodeGraphService graphService)
    {
      // Capture the outgoing service first; once directService is overwritten, Service would
      // report the new one.
      FSharpOption<ICodeGraphService> service = graphProvider.Service;
      graphProvider.directService = FSharpOption<ICodeGraphService>.Some(graphService);
      Interlocked.Exchange(ref workspaceProvider.snapshot, FSharpOption<WorkspaceSnapshot>.Some(snapshot));
      codeGraphProvider.explicitState = FSharpValueOption<CodeGraphAvailability>.NewValueSome(CodeGraphAvailability.Active);
      // Retiring is skipped when the same instance is reloaded, so a service that is still live is
      // never disposed.
      return service != null && !ReferenceEquals(service.Value, graphService)
               ? retireAfterGraceAsync(grace, onRetireError, service.Value)
               : Task.CompletedTask;
    }

    private static async Task retireAfterGraceAsync(TimeSpan grace, FSharpFunc<Exception, Unit> onRetireError, ICodeGraphService previous)
    {
      if (grace > TimeSpan.Zero)
      {
        // A zero or negative grace disposes at once; Task.Delay would reject a negative span other
        // than infinite.
        await Task.Delay(grace);
      }
      await McpStartupReadiness.discardCodeGraphAsync(onRetireError, previous);
    }
  }
}

namespace Telemetry
{
  internal static class RetireTiming
  {
    internal static readonly TimeSpan RetireGraceSpan;

    static RetireTiming()
    {
      // A fixed 30-second window in which snapshots taken before supersession can still use the
      // old graph service.
      RetireTiming.RetireGraceSpan = TimeSpan.FromSeconds(30.0);
    }
  }
}
