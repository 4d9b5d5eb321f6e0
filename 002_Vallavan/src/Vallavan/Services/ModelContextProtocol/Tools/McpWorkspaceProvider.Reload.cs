using System;
using System.Threading;
using System.Threading.Tasks;
using Analysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Tools;

public sealed partial class McpWorkspaceProvider {
    /// <summary>Not loaded, no reloader: Loading until the host publishes a snapshot.</summary>
    public McpWorkspaceProvider() {
        reloadGate = new object();
        startingPhase = "indexing";
        availability = WorkspaceAvailability.NewLoading("loading the workspace", null);
    }

    public FSharpOption<WorkspaceReload> LatestReload => Volatile.Read(ref latest);

    /// <summary>
    /// Runs the first load, which publishes the snapshot itself; until it has, Reload answers
    /// InitialLoadRunning. A load that throws without publishing leaves the workspace Failed.
    /// </summary>
    public async Task RunInitialLoadAsync(FSharpFunc<Unit, Task<Unit>> load) {
        try {
            await load.Invoke(null);
        }
        catch (Exception ex) when (Volatile.Read(ref snapshot) == null) {
            Volatile.Write(ref availability, WorkspaceAvailability.NewFailed(ex.Message));
        }
    }

    public FSharpOption<WorkspaceReload> FindReload(int id) {
        lock (reloadGate) {
            return WorkspaceMetricsComparer.FindReloadById(id, FSharpList<FSharpOption<WorkspaceReload>>.Cons(current,
                FSharpList<FSharpOption<WorkspaceReload>>.Cons(queued == null ? null : FSharpOption<WorkspaceReload>.Some(queued.Value.Item1),
                FSharpList<FSharpOption<WorkspaceReload>>.Cons(finished, FSharpList<FSharpOption<WorkspaceReload>>.Empty))));
        }
    }

    /// <summary>
    /// Starts a reload, or, while one runs, queues one more (a queued reload is joined, not
    /// repeated). Refused when no reloader is wired or the first load is still running.
    /// </summary>
    public FSharpResult<WorkspaceReload, ReloadRefusal> Reload() {
        FSharpOption<FSharpFunc<Unit, FSharpAsync<FSharpResult<WorkspaceSnapshot, string>>>> reload = reloader;
        if (reload == null)
            return FSharpResult<WorkspaceReload, ReloadRefusal>.NewError(ReloadRefusal.Unsupported);
        if (Volatile.Read(ref snapshot) == null && Volatile.Read(ref availability) is WorkspaceAvailability.Loading loading)
            return FSharpResult<WorkspaceReload, ReloadRefusal>.NewError(ReloadRefusal.NewInitialLoadRunning(loading._progressPercent));
        lock (reloadGate) {
            if (building) {
                if (queued != null)
                    return FSharpResult<WorkspaceReload, ReloadRefusal>.NewOk(queued.Value.Item1);
                return WorkspaceMetricsComparer.QueueReload<ReloadRefusal>(this, reload.Value, null);
            }
            WorkspaceReload next = WorkspaceMetricsComparer.NextReload(this, null);
            StartLocked(next, reload.Value);
            return FSharpResult<WorkspaceReload, ReloadRefusal>.NewOk(next);
        }
    }

    /// <summary>
    /// Runs one reload: installs the new snapshot (and starts the graph hook) or keeps the previous
    /// one with the availability it had; then starts the queued reload, if any.
    /// </summary>
    internal async Task<Unit> RunReload(WorkspaceReload reload, FSharpFunc<Unit, FSharpAsync<FSharpResult<WorkspaceSnapshot, string>>> reloader, FSharpOption<WorkspaceSnapshot> previous, WorkspaceAvailability availabilityBefore) {
        ReloadEnding ending;
        try {
            FSharpResult<WorkspaceSnapshot, string> result = await FSharpAsync.StartAsTask(reloader.Invoke(null), null, null);
            if (result.IsOk) {
                WorkspaceSnapshot installed = result.ResultValue;
                var summary = new ReloadSummary(
                    previous == null ? null : FSharpOption<WorkspaceMetrics>.Some(WorkspaceMetricsModule.ofSymbols(previous.Value.SymbolIndex)),
                    WorkspaceMetricsModule.ofSymbols(installed.SymbolIndex));
                _ = Interlocked.Exchange(ref snapshot, FSharpOption<WorkspaceSnapshot>.Some(installed));
                Volatile.Write(ref availability, WorkspaceAvailability.Available);
                if (reloadGraphBuild != null)
                    _ = reloadGraphBuild.Value.Invoke(installed);
                ending = ReloadEnding.NewInstalled(installed, summary);
            }
            else
                ending = ReloadEnding.NewFailed(result.ErrorValue);
        }
        catch (Exception ex) {
            ending = ReloadEnding.NewThrew(ex);
        }

        FSharpResult<ReloadSummary, string> outcome;
        switch (ending) {
            case ReloadEnding.Installed installed:
                reload.SetState(WorkspaceReloadState.NewCompleted(installed.Item2));
                outcome = FSharpResult<ReloadSummary, string>.NewOk(installed.Item2);
                break;
            default:
                string error = ending is ReloadEnding.Failed failed ? failed.error : ((ReloadEnding.Threw)ending).Item.Message;
                // The previous snapshot stays published, so availability returns to what it was.
                Volatile.Write(ref availability, previous == null ? WorkspaceAvailability.NewFailed(error) : availabilityBefore);
                reload.SetState(WorkspaceReloadState.NewFailed(error));
                outcome = FSharpResult<ReloadSummary, string>.NewError(error);
                break;
        }

        lock (reloadGate) {
            finished = FSharpOption<WorkspaceReload>.Some(reload);
            current = null;
            if (queued != null) {
                Tuple<WorkspaceReload, FSharpFunc<Unit, FSharpAsync<FSharpResult<WorkspaceSnapshot, string>>>> next = queued.Value;
                queued = null;
                StartLocked(next.Item1, next.Item2);
            }
            else
                Volatile.Write(ref building, false);
        }
        // Completed last, so a caller awaiting the outcome finds the provider settled.
        reload.completion.TrySetResult(outcome);
        return null;
    }
}
