using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// The terminal outcome of a workspace reload: installed, failed or threw.
/// </summary>
[RequireQualifiedAccess]
internal abstract record ReloadEnding {
    /// <summary>
    /// The workspace was rebuilt: carries the installed snapshot and its
    /// <see cref="ReloadSummary"/>.
    /// </summary>
    internal sealed record Installed(WorkspaceSnapshot item1, ReloadSummary item2) : ReloadEnding {
        internal WorkspaceSnapshot Item1 => item1;
        internal ReloadSummary Item2 => item2;
    }

    /// <summary>The reload failed with an error message.</summary>
    internal sealed record Failed(string _error) : ReloadEnding {
        internal string error => _error;
    }

    /// <summary>
    /// The reload threw; the exception is kept so that an exceptional outcome
    /// stays distinct from a merely erroneous one.
    /// </summary>
    internal sealed record Threw(System.Exception item) : ReloadEnding {
        internal System.Exception Item => item;
    }

    internal static ReloadEnding NewInstalled(WorkspaceSnapshot item1, ReloadSummary item2) => new Installed(item1, item2);

    internal static ReloadEnding NewFailed(string _error) => new Failed(_error);

    internal static ReloadEnding NewThrew(System.Exception item) => new Threw(item);

    internal bool IsInstalled => this is Installed;
    internal bool IsFailed => this is Failed;
    internal bool IsThrew => this is Threw;

    /// <summary>
    /// Tag numbering: Installed is 0, Failed is 1 and Threw is 2; any case not matched falls to 0.
    /// </summary>
    internal int Tag => this switch { Threw => 2, Failed => 1, _ => 0 };
}

/// <summary>
/// Host-backed implementation of <see cref="IMcpWorkspaceProvider"/>. The current
/// snapshot is held in an immutable option published through an atomic volatile
/// reference, so readers take no lock.
/// </summary>
/// <remarks>
/// Reloads run one at a time under <c>reloadGate</c>; a call arriving while a reload
/// is running queues at most one further reload.
/// </remarks>
[Sealed]
public sealed partial class McpWorkspaceProvider : IMcpWorkspaceProvider {
    /// <summary>
    /// The published snapshot: None means "not loaded". The whole option is
    /// swapped atomically with <see cref="Interlocked.Exchange{T}"/> and read with
    /// <see cref="System.Threading.Volatile.Read{T}(ref T)"/>.
    /// </summary>
    internal FSharpOption<WorkspaceSnapshot> snapshot;

    internal object reloadGate;
    internal bool building;
    internal FSharpOption<WorkspaceReload> current;
    /// <summary>
    /// At most one queued reload: the reload record together with the reloader it will run; a later
    /// request replaces or joins this single slot instead of growing a queue.
    /// </summary>
    internal FSharpOption<Tuple<WorkspaceReload, FSharpFunc<Unit, FSharpAsync<FSharpResult<WorkspaceSnapshot, string>>>>> queued;
    internal FSharpOption<WorkspaceReload> finished;

    internal FSharpOption<WorkspaceReload> latest;

    /// <summary>
    /// Source of reload ids that FindReload looks up.
    /// </summary>
    internal int lastReloadId;

    internal FSharpOption<FSharpFunc<Unit, FSharpAsync<FSharpResult<WorkspaceSnapshot, string>>>> reloader;

    /// <summary>
    /// The post-reload graph-build hook. None until wired.
    /// </summary>
    internal FSharpOption<FSharpFunc<WorkspaceSnapshot, Task>> reloadGraphBuild;

    /// <summary>
    /// The latest nested-workspace topology advisories, set by
    /// <see cref="SetNestedProjectAdvisories"/>.
    /// </summary>
    internal FSharpList<NestedProjectAdvisory> nestedProjectAdvisories = FSharpList<NestedProjectAdvisory>.Empty;

    /// <summary>
    /// The lifecycle availability of the workspace, published through an atomic
    /// volatile reference — the same idiom as <see cref="snapshot"/> — so readers
    /// see a complete lifecycle state with no lock.
    /// </summary>
    internal WorkspaceAvailability availability;

    internal string startingPhase;

    /// <summary>
    /// Reads the option once with a volatile read, so the null check and the value come from the
    /// same published reference; None (null) throws instead of returning a default.
    /// </summary>
    public WorkspaceSnapshot Snapshot => System.Threading.Volatile.Read(ref snapshot) switch { null => throw new InvalidOperationException(@"Workspace symbol index has not been loaded yet. Check IMcpWorkspaceProvider.Availability or read the 'mcp://workspace/symbols/status' resource before accessing Snapshot."), var v => v.Value, };

    public FSharpOption<WorkspaceSnapshot> TrySnapshot => Volatile.Read(ref snapshot);

    public WorkspaceSymbolIndex Symbols => Snapshot.SymbolIndex;

    public bool IsReloading => Volatile.Read(ref building);

    /// <summary>
    /// The provider's current <see cref="WorkspaceAvailability"/>, backed by the
    /// volatile reference <see cref="availability"/>.
    /// </summary>
    public WorkspaceAvailability Availability {
        get => Volatile.Read(ref availability);
        set => Volatile.Write(ref availability, value);
    }

    public void UpdateSnapshot(WorkspaceSnapshot newSnapshot) {
        // The option is replaced whole rather than mutated, so a reader holding the previous
        // option keeps a consistent snapshot.
        _ = Interlocked.Exchange(ref snapshot, FSharpOption<WorkspaceSnapshot>.Some(newSnapshot));
    }

    public void ClearSnapshot() {
        // Publishing null is how "not loaded" is represented; Snapshot throws and TrySnapshot
        // returns None after this call.
        _ = Interlocked.Exchange(ref snapshot, null);
    }

    /// <summary>
    /// The reload function, set by the host composition root.
    /// </summary>
    public FSharpOption<FSharpFunc<Unit, FSharpAsync<FSharpResult<WorkspaceSnapshot, string>>>> Reloader {
        // Plain field access with no volatile or lock; it is intended to be set once during
        // composition, before any reload reads it.
        get => reloader;
        set => reloader = value;
    }

    /// <summary>
    /// The post-reload graph-build hook, set by the composition root. None until wired.
    /// </summary>
    public FSharpOption<FSharpFunc<WorkspaceSnapshot, Task>> ReloadGraphBuild {
        get => reloadGraphBuild;
        set => reloadGraphBuild = value;
    }

    internal void StartLocked(WorkspaceReload reload, FSharpFunc<Unit, FSharpAsync<FSharpResult<WorkspaceSnapshot, string>>> reloader) {
        // Set first so IsReloading reads true before current, the reload's state or availability
        // change; callers are expected to hold reloadGate, as the name StartLocked says.
        Volatile.Write(ref building, true);
        current = FSharpOption<WorkspaceReload>.Some(reload);

        var previous = Volatile.Read(ref snapshot);
        var availabilityBefore = Volatile.Read(ref availability);

        // Record the running state before the asynchronous work starts.
        var runningState = WorkspaceReloadState.NewRunning(startingPhase, null);
        // The running state is written before Task.Run, so a caller that gets this reload back
        // never sees it in a state older than Running.
        Volatile.Write(ref reload.state, runningState);
        // Availability moves to Loading in the same step, so a reader polling the lifecycle sees
        // the reload in progress even while the old snapshot stays published.
        Volatile.Write(ref availability, WorkspaceAvailability.NewLoading(reloadingHint(startingPhase), null));

        // Captures the snapshot and availability from before this reload so RunReload can compare
        // against them or restore them; the reads happen after the running state is set up but
        // before the task can change anything.
        _ = Task.Run(() => RunReload(reload, reloader, previous, availabilityBefore));
    }

    public void SetNestedProjectAdvisories(FSharpList<NestedProjectAdvisory> advisories) {
        // Plain write with no barrier; a reader on another thread may briefly still see the older
        // list.
        nestedProjectAdvisories = advisories;
    }

    WorkspaceSnapshot IMcpWorkspaceProvider.Snapshot => Snapshot;

    WorkspaceSymbolIndex IMcpWorkspaceProvider.Symbols => this.Snapshot.SymbolIndex;

    FSharpOption<WorkspaceSnapshot> IMcpWorkspaceProvider.TrySnapshot => Volatile.Read(ref snapshot);

    WorkspaceAvailability IMcpWorkspaceProvider.Availability => Volatile.Read(ref availability);

    bool IMcpWorkspaceProvider.IsReloading => Volatile.Read(ref building);

    FSharpResult<WorkspaceReload, ReloadRefusal> IMcpWorkspaceProvider.Reload() => Reload();

    FSharpOption<WorkspaceReload> IMcpWorkspaceProvider.FindReload(int id) => FindReload(id);

    FSharpOption<WorkspaceReload> IMcpWorkspaceProvider.LatestReload => this.LatestReload;

    /// <summary>
    /// The empty list until SetNestedProjectAdvisories has been called.
    /// </summary>
    FSharpList<NestedProjectAdvisory> IMcpWorkspaceProvider.NestedProjectAdvisories => nestedProjectAdvisories;

    internal string reloadingHint(string phase) {
        // Example: phase "parsing" gives "reloading the workspace: parsing".
        return System.String.Concat("reloading the workspace: ", phase);
    }
}
