using System.Diagnostics;
using System.IO;
using System.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using System.Text.Json;
using ModelContextProtocol.Client;
using Vallavan.Services.FeatureTelemetry;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Workspace;
using McpPortProbe = Vallavan.PrismCmd.McpPortProbe;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

/// <summary>
/// ViewModel for the MCP host service page.
///
/// This page manages one per-workspace host service instance. The constructor receives the
/// active workspace root plus the host service that was registered for that exact root.
/// </summary>
public sealed partial class McpHostServiceViewModel : PageViewModel, IDisposable
{
    private readonly IMcpHostService service;
    private readonly IMcpServerPreferences preferences;
    private readonly System.Threading.Timer pollTimer;

    /// <summary>
    /// How the active workspace was opened, which decides what path shape a pasted client config can hold.
    /// </summary>
    private readonly WorkspaceSourceType workspaceSourceType;

    /// <summary>0 = live; 1 = disposing/disposed.</summary>
    private int disposed;

    private enum ChangeOperation
    {
        None,
        Starting,
        Stopping,
    }

    private ChangeOperation currentOperation = ChangeOperation.None;

    public string? WorkspacePath { get; }

    public bool HasWorkspacePath => !string.IsNullOrEmpty(WorkspacePath);

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanStart))]
    [NotifyPropertyChangedFor(nameof(CanStop))]
    [NotifyPropertyChangedFor(nameof(CanFindFreePort))]
    [NotifyPropertyChangedFor(nameof(CanHeartbeat))]
    [NotifyPropertyChangedFor(nameof(Status))]
    [NotifyPropertyChangedFor(nameof(IsStatusRunning))]
    [NotifyPropertyChangedFor(nameof(EndpointUrl))]
    [NotifyCanExecuteChangedFor(nameof(StartCommand))]
    [NotifyCanExecuteChangedFor(nameof(StopCommand))]
    [NotifyCanExecuteChangedFor(nameof(FindFreePortCommand))]
    [NotifyCanExecuteChangedFor(nameof(HeartbeatCommand))]
    private bool isRunning;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanStart))]
    [NotifyPropertyChangedFor(nameof(CanStop))]
    [NotifyPropertyChangedFor(nameof(CanFindFreePort))]
    [NotifyPropertyChangedFor(nameof(CanHeartbeat))]
    [NotifyPropertyChangedFor(nameof(Status))]
    [NotifyPropertyChangedFor(nameof(IsStatusRunning))]
    [NotifyCanExecuteChangedFor(nameof(StartCommand))]
    [NotifyCanExecuteChangedFor(nameof(StopCommand))]
    [NotifyCanExecuteChangedFor(nameof(FindFreePortCommand))]
    [NotifyCanExecuteChangedFor(nameof(HeartbeatCommand))]
    private bool isChangingState;

    private ChangeOperation CurrentOperation
    {
        get => currentOperation;
        set
        {
            if (currentOperation == value) return;
            currentOperation = value;
            OnPropertyChanged(nameof(Status));
            OnPropertyChanged(nameof(IsStatusStarting));
            OnPropertyChanged(nameof(IsStatusStopping));
        }
    }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CommandLineExample), nameof(InspectorCommandLine), nameof(SelectedConfigSegments), nameof(SelectedConfigJson), nameof(SelectedConfigEntryJson), nameof(SelectedConfigUsageNote), nameof(EndpointUrl), nameof(BrowserUrl), nameof(IsPortValid), nameof(CanStart))]
    [NotifyCanExecuteChangedFor(nameof(StartCommand), nameof(FindFreePortCommand))]
    private ushort port;

    /// <summary>
    /// Resolves the Port shown by this page's ViewModel on construction. The host service's
    /// current port wins when the service has one (so re-opening the page while it is up shows the
    /// live port), then the remembered last-used port, then the default. Editing the port afterwards
    /// remembers it as the last-used port.
    /// </summary>
    private static ushort ResolveInitialPort(IMcpHostService svc, IMcpServerPreferences prefs)
    {
        // A service port of zero is still returned as-is, which leaves Start disabled until the
        // user edits the port.
        if (svc.Port.IsSome) return svc.Port.Value;
        var last = prefs.LastUsedPort;
        // The fallback of 47821 is also the first port of the range that FindFreePort searches.
        return last.IsSome ? last.Value : (ushort)47821;
    }

    partial void OnPortChanged(ushort value)
    {
        // Port zero is never remembered. The probe below still runs for it and reports the port as
        // unavailable.
        if (value >= 1)
        {
            try { preferences.SaveLastUsedPort(value); } catch { /* best effort */ }
        }
        // Swaps in a fresh token source before cancelling the old one, so a probe that wakes after
        // cancellation finds it already replaced. Each edit restarts the two-second wait, and only
        // the last edit in a burst reaches the probe.
        var previous = Interlocked.Exchange(ref portEditDebounceCts, new CancellationTokenSource());
        previous?.Cancel();
        previous?.Dispose();
        // Re-reads the field rather than reusing the new instance. Dispose may have nulled it in
        // between, and then the null-forgiving dereference here would throw.
        var cts = portEditDebounceCts;
        _ = DelayedProbeAsync(cts!.Token);
    }

    // ---- Port availability reporting (informational; does not block Start) ---------------------
    //
    // On every Port edit we kick off a debounced background probe and publish the result here.
    // The UI shows a PASS/FAIL indicator next to the Port textbox; an unavailable port renders
    // FAIL but Start still proceeds. Refresh on manual click bypasses the cache so the indicator
    // updates immediately.
    //
    // Three-state nullable bool so the indicator can distinguish "we have not measured
    // yet" from "we measured and the port is genuinely busy" (FAIL). Before the first probe
    // returns, `IsPortAvailable` stays `null` and `PortStatusDescription` reads "Port status
    // unknown". After a probe lands the indicator resolves to true (idle) or false (busy).
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(PortStatusDescription))]
    [NotifyPropertyChangedFor(nameof(CanFindFreePort))]
    [NotifyCanExecuteChangedFor(nameof(FindFreePortCommand))]
    private bool? isPortAvailable;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(PortStatusDescription))]
    private bool isCheckingPortAvailability;

    /// <summary>Description of the process owning the port when a busy probe could enumerate it ("myapp (PID 1234)"); null when unknown.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(PortStatusDescription))]
    private string? portOwnerDescription;

    public string PortStatusDescription
    {
        get
        {
            if (IsCheckingPortAvailability) return "Checking port…";
            if (!IsPortAvailable.HasValue) return "Port status unknown";
            if (IsPortAvailable.Value) return $"Port is available";
            // The port is busy, and when we could enumerate it we name the owner: knowing WHICH process
            // holds the port is what lets the user stop that process or pick another port.
            if (!string.IsNullOrEmpty(PortOwnerDescription))
                return $"Port is in use by {PortOwnerDescription}";
            return $"Port is in use";
        }
    }

    /// <summary>Best-effort lookup of the process owning <paramref name="port"/> (see <see cref="McpPortProbe.tryGetOwningProcess"/>); null when none or unenumerable.</summary>
    private static string? TryDescribePortOwner(int port)
    {
        try
        {
            var owner = McpPortProbe.tryGetOwningProcess(port);
            if (owner.IsNone) return null;
            var (pid, name) = owner.Value;
            return string.IsNullOrEmpty(name) ? $"PID {pid}" : $"{name} (PID {pid})";
        }
        catch { return null; }
    }

    /// <summary>
    /// Source for the pending debounce Task so OnPortChanged can cancel a stale probe when the
    /// user keeps typing. Any prior Task.Delay is cancelled before a fresh one is issued.
    /// </summary>
    private volatile CancellationTokenSource? portEditDebounceCts;
    private static readonly TimeSpan PortProbeMaxAge = TimeSpan.FromSeconds(8);

    private static readonly TimeSpan PortEditDebounce = TimeSpan.FromSeconds(2);

    private async Task DelayedProbeAsync(CancellationToken ct)
    {
        // Only cancellation ends the wait early. A newer edit or Dispose cancels this token, so
        // the stale probe never runs.
        try { await Task.Delay(PortEditDebounce, ct); }
        catch (TaskCanceledException) { return; }
        // Once the ViewModel is disposed there is nothing left to write the probe result to.
        if (Volatile.Read(ref disposed) != 0) return;
        // After the debounce this calls the uncached probe, so a settled edit always measures the
        // port afresh instead of reusing a cached verdict of up to eight seconds.
        await RefreshPortAvailabilityNowAsync();
    }

    public async Task RefreshPortAvailabilityAsync()
    {
        if (Volatile.Read(ref disposed) != 0) return;
        // Port zero cannot be probed, so it is reported as busy with no owner and is never sent to
        // the probe.
        if (Port < 1)
        {
            await SetOnUiAsync(() => { IsPortAvailable = false; PortOwnerDescription = null; });
            return;
        }
        await SetOnUiAsync(() => IsCheckingPortAvailability = true);
        try
        {
            var port = (int)Port;
            // The cached probe may return a result up to PortProbeMaxAge (8s) old. This path runs
            // from the 10s poll, so at most roughly every other tick actually touches the socket.
            var available = await Task.Run(() => McpPortProbe.isAvailableCached(port, PortProbeMaxAge));
            // Only pay for the owner lookup when there is something to attribute: a busy port
            // while our own server is not running.
            string? owner = available || IsRunning
                ? null
                : await Task.Run(() => TryDescribePortOwner(port));
            // The port is captured once before the probe. If the user edits it while the probe
            // runs, the result belongs to the old port and is dropped here. The debounced probe
            // for the new port publishes its own result.
            await SetOnUiAsync(() =>
            {
                // User may have edited Port during the probe; only commit if still matching.
                if (port != Port) return;
                IsPortAvailable = available;
                PortOwnerDescription = owner;
            });
        }
        finally
        {
            // This always runs, even when the probe throws or its result is dropped, so the
            // "Checking port…" text never sticks.
            await SetOnUiAsync(() => IsCheckingPortAvailability = false);
        }
    }

    /// <summary>
    /// Marshals a property update back to the WPF dispatcher thread. When there is no application
    /// or the caller is already on the dispatcher thread, the action runs synchronously.
    /// The returned Task completes once the update has run.
    /// </summary>
    private static Task SetOnUiAsync(System.Action action)
    {
        var dispatcher = System.Windows.Application.Current?.Dispatcher;
        // With no application, as in tests, or when already on the UI thread, the action runs
        // inline. This keeps bound properties changing on the dispatcher thread only.
        if (dispatcher is null || dispatcher.CheckAccess())
        {
            action();
            return Task.CompletedTask;
        }
        // The poll timer calls in from a thread-pool thread, so its updates are queued here and
        // the returned task waits for them to run.
        return dispatcher.InvokeAsync(action).Task;
    }

    /// <summary>
    /// Skips the cache and re-probes the given port immediately. Used by the manual Refresh button.
    /// </summary>
    [RelayCommand]
    private async Task RefreshPortAvailabilityNowAsync()
    {
        if (Volatile.Read(ref disposed) != 0) return;
        if (Port < 1)
        {
            await SetOnUiAsync(() => { IsPortAvailable = false; PortOwnerDescription = null; });
            return;
        }
        await SetOnUiAsync(() => IsCheckingPortAvailability = true);
        try
        {
            var port = (int)Port;
            var available = await Task.Run(() => McpPortProbe.isAvailable(port));
            // Only pay for the owner lookup when there is something to attribute: a busy port
            // while our own server is not running.
            string? owner = available || IsRunning
                ? null
                : await Task.Run(() => TryDescribePortOwner(port));
            await SetOnUiAsync(() =>
            {
                if (port != Port) return;
                IsPortAvailable = available;
                PortOwnerDescription = owner;
            });
        }
        finally
        {
            await SetOnUiAsync(() => IsCheckingPortAvailability = false);
        }
    }

    /// <summary>
    /// Searches the default port range for a port that is currently free and assigns it to
    /// <see cref="Port"/>. Disabled while the host service is running because re-assigning
    /// would leave the underlying service bound to the old port.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanFindFreePort))]
    private async Task FindFreePortAsync()
    {
        // This runs on the UI thread as a command, so properties are set directly without
        // SetOnUiAsync.
        IsCheckingPortAvailability = true;
        try
        {
            // The scan runs off the UI thread because it may try up to a hundred ports one after
            // another.
            var candidate = await System.Threading.Tasks.Task.Run(() => McpPortProbe.tryFindAvailableInDefaultRange());
            if (candidate.IsSome)
            {
                // Setting Port re-fires the probe via OnPortChanged so the indicator updates.
                Port = (ushort)candidate.Value;
            }
            else
            {
                // The range shown in this text is written in by hand. It must be kept in step with
                // the range McpPortProbe searches.
                ErrorMessage = $"No free port found in the default range {47821}..{47920}.";
            }
        }
        finally
        {
            IsCheckingPortAvailability = false;
        }
    }

    /// <summary>
    /// FindFreePort is enabled while the port status is unknown (null) or busy, and disabled only
    /// once a probe has confirmed the port is free.
    /// </summary>
    public bool CanFindFreePort => !IsRunning && !IsChangingState && !IsPortAvailable.GetValueOrDefault();

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasErrorMessage))]
    private string? errorMessage;

    public bool HasErrorMessage => !string.IsNullOrEmpty(ErrorMessage);

    public bool IsPortValid => Port >= 1;

    [RelayCommand(CanExecute = nameof(CanStart))]
    private async Task StartAsync(CancellationToken cancellationToken)
    {
        try
        {
            ErrorMessage = null;
            // The operation is set before IsChangingState, so the Status text already reads
            // "Starting…" when the buttons disable.
            CurrentOperation = ChangeOperation.Starting;
            IsChangingState = true;

            // A cancelled token shows up in the catch below as a "Failed to start" message with
            // the cancellation text.
            await FSharpAsync.StartAsTask(service.StartAsync(Port), null, cancellationToken);
            FeatureTelemetry.Trigger(TelemetryEventKind.McpServerStarted);
        }
        catch (Exception ex)
        {
            ErrorMessage = $"Failed to start: {ex.Message}";
        }
        finally
        {
            // Running state is re-read from the service rather than assumed from success, so a
            // start that failed partway, or was cancelled, still shows the true state.
            IsRunning = service.IsRunning;
            IsChangingState = false;
            CurrentOperation = ChangeOperation.None;
            // Re-check against the now-settled running state.
            await RefreshPortAvailabilityNowAsync();
        }
    }

    public bool CanStart => !IsRunning && !IsChangingState && IsPortValid;

    [RelayCommand(CanExecute = nameof(CanStop))]
    private async Task StopAsync(CancellationToken cancellationToken)
    {
        try
        {
            ErrorMessage = null;
            CurrentOperation = ChangeOperation.Stopping;
            IsChangingState = true;

            await FSharpAsync.StartAsTask(service.StopAsync(), null, cancellationToken);
            FeatureTelemetry.Trigger(TelemetryEventKind.McpServerStopped);

            // A verdict about a server that is gone is worse than no verdict. Clear rather than
            // leaving the last green OK standing for a stopped server.
            var expireCts = Interlocked.Exchange(ref heartbeatExpireCts, null);
            expireCts?.Cancel();
            expireCts?.Dispose();
            IsHeartbeatFading = false;
            LastHeartbeatOk = null;
            HeartbeatMessage = null;
        }
        catch (Exception ex)
        {
            ErrorMessage = $"Failed to stop: {ex.Message}";
        }
        finally
        {
            // Running state is re-read even when stopping threw, because the service may have
            // stopped anyway.
            IsRunning = service.IsRunning;
            IsChangingState = false;
            CurrentOperation = ChangeOperation.None;
            // Re-check now that the host service has closed the port listener so we report
            // OK immediately instead of waiting for the next 10s poll.
            await RefreshPortAvailabilityNowAsync();
        }
    }

    public bool CanStop => IsRunning && !IsChangingState;

    // ---- Run heartbeat (connection test) -------------------------------------------------------
    //
    // Proves the SERVER works end to end, in-process: a real MCP initialize handshake plus a
    // tools/list against this server's own port, exactly what an editor client does first. It is
    // not proof a particular editor can reach the server (that is the editor's own port setting)
    // and it does not touch this page's port availability indicator.

    /// <summary>Outcome of the last heartbeat: green OK / red NO / empty (never run).</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasHeartbeatResult), nameof(IsHeartbeatOk), nameof(IsHeartbeatFailed))]
    private bool? lastHeartbeatOk;

    [ObservableProperty]
    private string? heartbeatMessage;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanHeartbeat))]
    [NotifyCanExecuteChangedFor(nameof(HeartbeatCommand))]
    private bool isHeartbeatInFlight;

    public bool HasHeartbeatResult => LastHeartbeatOk.HasValue || IsHeartbeatInFlight;
    public bool IsHeartbeatOk => LastHeartbeatOk.GetValueOrDefault();
    public bool IsHeartbeatFailed => LastHeartbeatOk == false;

    /// <summary>True while the verdict is on its brief pre-clear fade, so the text dims
    /// just before the test result disappears.</summary>
    [ObservableProperty]
    private bool isHeartbeatFading;

    /// <summary>
    /// IsHeartbeatInFlight is also tested here, so a second test cannot start while one is running,
    /// even if the command is bound elsewhere.
    /// </summary>
    public bool CanHeartbeat => IsRunning && !IsChangingState && !IsHeartbeatInFlight;
    // The server must be up to be tested; a test while stopped would only measure the connection
    // refuse.

    [RelayCommand(CanExecute = nameof(CanHeartbeat))]
    private async Task HeartbeatAsync(CancellationToken ct)
    {
        // An in-flight test rewrites the verdict, so it supersedes any pending fade. (LT)
        var pending = Interlocked.Exchange(ref heartbeatExpireCts, null);
        pending?.Cancel();
        pending?.Dispose();
        IsHeartbeatFading = false;
        IsHeartbeatInFlight = true;
        // HasHeartbeatResult is not tied to IsHeartbeatInFlight by attribute, so it is raised here
        // by hand to show the in-progress row.
        OnPropertyChanged(nameof(HasHeartbeatResult));

        // The URL is captured before the await. A port edit during the test does not change which
        // server is being tested.
        var url = EndpointUrl;
        var sw = Stopwatch.StartNew();
        try
        {
            // ConfigureAwait(true) keeps the rest on the UI thread, because the code below sets
            // bound properties directly.
            await using var client = await McpClient.CreateAsync(
                new HttpClientTransport(new HttpClientTransportOptions { Endpoint = new Uri(url) }),
                cancellationToken: ct).ConfigureAwait(true);
            var tools = await client.ListToolsAsync(cancellationToken: ct).ConfigureAwait(true);
            sw.Stop();
            var name = client.ServerInfo?.Name ?? "server";
            var version = client.ServerInfo?.Version;
            var versionPart = string.IsNullOrEmpty(version) ? "" : $" v{version}";
            HeartbeatMessage = $"OK — {name}{versionPart}, {tools.Count} tools, " +
                               $"round-trip {sw.ElapsedMilliseconds} ms";
            LastHeartbeatOk = true;
        }
        catch (OperationCanceledException)
        {
            sw.Stop();
            HeartbeatMessage = "Cancelled";
            LastHeartbeatOk = false;
        }
        catch (Exception ex)
        {
            sw.Stop();
            HeartbeatMessage = $"Failed after {sw.ElapsedMilliseconds} ms: {ex.Message}";
            LastHeartbeatOk = false;
        }
        finally
        {
            // The flag is cleared before expiry is scheduled, so CanHeartbeat enables the button
            // again even while the verdict is still showing.
            IsHeartbeatInFlight = false;
        }

        // Example timing: a success shows for 8s then fades for 0.5s, while a failure shows for
        // 20s then fades for 0.5s.
        ScheduleHeartbeatExpiry(LastHeartbeatOk.GetValueOrDefault() ? HeartbeatSuccessLinger : HeartbeatFailureLinger);
    }

    /// <summary>
    /// Clears the test verdict once it has lingered for <paramref name="linger"/> and then faded.
    /// Nothing is lost early, since a new test overwrites whatever is shown.
    /// </summary>
    private void ScheduleHeartbeatExpiry(TimeSpan linger)
    {
        var cts = new CancellationTokenSource();
        var previous = Interlocked.Exchange(ref heartbeatExpireCts, cts);
        previous?.Cancel();
        previous?.Dispose();
        // Not awaited on purpose. The delay runs on its own and ends early only when this token is
        // cancelled by a new test, Stop, or Dispose.
        ExpireHeartbeatAsync(linger, cts.Token);
    }

    private async Task ExpireHeartbeatAsync(TimeSpan linger, CancellationToken ct)
    {
        try { await Task.Delay(linger, ct).ConfigureAwait(true); }
        catch (TaskCanceledException) { return; }
        // Disposal is checked after each wait, since Dispose cancels the token but a delay that
        // has already finished may still resume here.
        if (Volatile.Read(ref disposed) != 0) return;
        // Fade first, then clear: the text dims while still present, so by the time it disappears
        // it is already faint.
        IsHeartbeatFading = true;
        try { await Task.Delay(HeartbeatFadeDuration, ct).ConfigureAwait(true); }
        catch (TaskCanceledException) { return; }
        if (Volatile.Read(ref disposed) != 0) return;
        LastHeartbeatOk = null;
        HeartbeatMessage = null;
        IsHeartbeatFading = false;
        // Raised by hand because clearing LastHeartbeatOk alone would not refresh the in-flight
        // part of this property.
        OnPropertyChanged(nameof(HasHeartbeatResult));
    }

    /// <summary>Status: Starting... / Running / Stopping... / Stopped</summary>
    public string Status => CurrentOperation switch
    {
        ChangeOperation.Starting => "Starting…",
        ChangeOperation.Stopping => "Stopping…",
        _ => IsRunning ? "Running" : "Stopped",
    };

    /// <summary>
    /// Reads false during a start or stop even when the server is up, so the running badge and the
    /// "Starting…" or "Stopping…" text never show together.
    /// </summary>
    public bool IsStatusRunning => !IsChangingState && IsRunning;
    public bool IsStatusStarting => CurrentOperation == ChangeOperation.Starting;
    public bool IsStatusStopping => CurrentOperation == ChangeOperation.Stopping;

    public string Transport => "HTTP (Streamable)";

    public string EndpointUrl => $"http://localhost:{Port}";

    /// <summary>
    /// Browser info page for this server.
    /// </summary>
    public string BrowserUrl => EndpointUrl + "/info";

    /// <summary>
    /// Optional CLI: open the MCP Inspector browser UI, attaching this endpoint over HTTP.
    /// </summary>
    public string InspectorCommandLine => $"npx @modelcontextprotocol/inspector --transport http {EndpointUrl}";

    public string CommandLineExample
    {
        get
        {
            var workspacePath = string.IsNullOrEmpty(WorkspacePath) ? "<workspace>" : WorkspacePath;
            // The path is quoted when it holds spaces, so the shell sees it as one argument. Other
            // characters a shell treats specially are left as they are.
            var wrapped = workspacePath.Contains(' ') ? $"\"{workspacePath}\"" : workspacePath;
            return $"prism-al.exe mcp-server-http {wrapped} --port {Port}";
        }
    }

    public IReadOnlyList<McpClientTarget> ClientTargets { get; } = McpClientTarget.All;

    /// <summary>
    /// The chosen client target. Changing it re-renders the snippet, and the choice is persisted (LT)
    /// so the page reopens on the last client used.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(SelectedConfigSegments), nameof(SelectedConfigJson), nameof(SelectedConfigEntryJson), nameof(SelectedConfigCaption), nameof(SelectedConfigFileName), nameof(SelectedConfigUsageNote), nameof(SelectedClientNote), nameof(WholeConfigCopyLabel), nameof(WholeConfigCopyToolTip), nameof(SectionCopyPrompt), nameof(IsRegisteredByExtension))]
    private McpClientTarget selectedClientTarget = McpClientTarget.VsCode;

    partial void OnSelectedClientTargetChanged(McpClientTarget value)
    {
        // The binding can push null while the list is rebuilt. Null is not saved, so the last real
        // choice is kept.
        if (value is null) return;
        try { preferences.SaveLastConfigClient(value.Key); } catch { /* best effort */ }
    }

    private static McpClientTarget ResolveInitialClientTarget(IMcpServerPreferences prefs)
    {
        var saved = prefs.LastConfigClient;
        if (saved.IsSome)
        {
            // Match on the stable key rather than the target record itself (CR-027).
            var match = McpClientTarget.All.FirstOrDefault(t => t.Key == saved.Value);
            if (match is not null) return match;
        }

        return McpClientTarget.VsCode;
    }

    /// <summary>
    /// Which transport the config snippet targets (LT). Read from and written to
    /// <see cref="IMcpServerPreferences.LastConfigTransportIsHttp"/>; default is Streamable HTTP when unset.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsStdioConfigSelected), nameof(SelectedConfigSegments), nameof(SelectedConfigJson), nameof(SelectedConfigEntryJson), nameof(SelectedConfigCaption), nameof(SelectedConfigUsageNote), nameof(IsRegisteredByExtension))]
    private bool isHttpConfigSelected = true;

    partial void OnIsHttpConfigSelectedChanged(bool value)
    {
        try { preferences.SaveLastConfigTransportIsHttp(value); } catch { /* best effort */ }
    }

    public bool IsStdioConfigSelected => !IsHttpConfigSelected;

    /// <summary>
    /// True when the host extension already registers this server with the selected client — so the
    /// page tells the user they do not have to do anything (LT).
    /// </summary>
    public bool IsRegisteredByExtension => IsStdioConfigSelected && SelectedClientTarget.ExtensionRegistersStdio;

    /// <summary>
    /// Whether the open workspace is a code-workspace file AND the selected target wants it placed inside that
    /// file's <c>"settings"</c> object (see <see cref="McpClientTarget.CodeWorkspaceSettingsNote"/>).
    /// </summary>
    private bool IsCodeWorkspaceSettingsTarget => UsesCodeWorkspaceSettings(SelectedClientTarget);

    /// <summary>
    /// All three must hold. A workspace-file source type with no path falls back to the normal
    /// document snippet.
    /// </summary>
    private bool UsesCodeWorkspaceSettings(McpClientTarget target) =>
        workspaceSourceType == WorkspaceSourceType.CodeWorkspaceFile
        && !string.IsNullOrEmpty(WorkspacePath)
        && target.CodeWorkspaceSettingsNote != null;

    /// <summary>
    /// The <see cref="McpClientTarget.ConfigFileName"/> to show, naming the workspace file when the selection
    /// lands in its <c>"settings"</c> instead (see <see cref="SelectedConfigSegments"/>).
    /// </summary>
    public string SelectedConfigFileName => !IsCodeWorkspaceSettingsTarget
        ? SelectedClientTarget.ConfigFileName
        : Path.GetFileName(WorkspacePath);

    /// <summary>
    /// The selected client's note, swapped for the workspace-targeting advice when the snippet is being
    /// placed inside a code-workspace file's <c>"settings"</c>.
    /// </summary>
    public string SelectedClientNote => !IsCodeWorkspaceSettingsTarget
        ? SelectedClientTarget.Note
        : SelectedClientTarget.CodeWorkspaceSettingsNote;

    /// <summary>Caption for the primary, whole-document copy button; distinct from the per-section copies the prompt offers.</summary>
    public string WholeConfigCopyLabel => !IsCodeWorkspaceSettingsTarget
        ? "Copy file contents"
        : "Copy mcp block";

    /// <summary>Lead-in to the per-section copy options, naming whichever file the snippet is actually in.</summary>
    public string SectionCopyPrompt => !IsCodeWorkspaceSettingsTarget
        ? "Already have " + SelectedConfigFileName + "?"
        : "Already have MCP servers in " + SelectedConfigFileName + "?";

    public string WholeConfigCopyToolTip => !IsCodeWorkspaceSettingsTarget
        ? "Copies the whole document, for a config file that does not exist yet. It replaces anything already in the file."
        : "Copies the mcp block, for a workspace file with no MCP servers yet. Paste it inside the file's \"settings\" object, separated from its neighbours by a comma.";

    public IReadOnlyList<McpConfigSegment> SelectedConfigSegments =>
        UsesCodeWorkspaceSettings(SelectedClientTarget)
            ? McpConfigSnippet.WorkspaceSettings(SnippetRequest)
            : McpConfigSnippet.Document(SnippetRequest);

    public string SelectedConfigJson => McpConfigSnippet.ToText(SelectedConfigSegments);

    /// <summary>The server registration alone, for merging into a file that already exists (used by the section copies).</summary>
    public string SelectedConfigEntryJson => McpConfigSnippet.ToText(McpConfigSnippet.Entry(SnippetRequest));

    /// <summary>
    /// Explains how the active transport reaches the server.
    /// </summary>
    public string SelectedConfigCaption => IsHttpConfigSelected
        ? "Connects to the server this page hosts, so it is ready as soon as Prism is. Tool calls run against this window's workspace, and Prism stays open while the client is connected."
        : "Runs a headless server per client, independent of this Prism session. Each one builds its own symbol index and code graph at startup, and works with Prism closed.";

    /// <summary>How the active transport depends on this server, which is what decides whether closing Prism matters.</summary>
    public string SelectedConfigUsageNote
    {
        get
        {
            if (IsHttpConfigSelected)
                return $"Points at port {Port}. The server on this page must be started, and this entry needs updating if you change the port.";
            // Stdio with no workspace open has no real path to substitute; say so rather than handing back
            // a half-finished snippet to paste.
            if (string.IsNullOrEmpty(WorkspacePath))
                return "No workspace is open, so the path is a placeholder — replace it before use.";
            // The snippet goes in the code-workspace file's "settings" instead, where relative paths
            // resolve from the folder, not the file (see McpClientTarget.CodeWorkspaceSettingsNote).
            if (UsesCodeWorkspaceSettings(SelectedClientTarget))
                return "Uses an absolute path, because in a workspace file ${workspaceFolder} and relative paths resolve from the first folder it lists, not from the folder holding it. It will not travel to another machine unchanged.";
            var token = PortableTokenFor(SelectedClientTarget);
            if (token is null)
                return "Uses an absolute path — either this client requires one, or this workspace cannot be expressed relative to a folder. It will not travel to another machine unchanged.";
            // A Folder path is the workspace itself, so the bare token is the whole path and needs
            // no file-name tail.
            if (PathForm != WorkspacePathForm.FileInFolder)
                return $"Uses {token}, so the snippet travels between machines. Confirm it resolves to the same workspace Prism has open.";
            return $"Uses {token} plus the workspace file name, so the snippet travels between machines. It assumes the file sits directly in that folder — check the path if it does not.";
        }
    }

    /// <summary>
    /// Shape of the workspace path, which decides how much of it a client's placeholder can carry.
    /// </summary>
    private enum WorkspacePathForm
    {
        /// <summary>The path is the workspace itself (a plain folder).</summary>
        Folder,
        /// <summary>The path is a file inside its workspace folder.</summary>
        FileInFolder,
        /// <summary>The path is the whole workspace, but it is not a file — any other source.</summary>
        Opaque,
    }

    /// <summary>
    /// Project files are treated like workspace files. The file is assumed to sit directly inside
    /// the folder the token names.
    /// </summary>
    private WorkspacePathForm PathForm => workspaceSourceType switch
    {
        WorkspaceSourceType.Directory => WorkspacePathForm.Folder,
        WorkspaceSourceType.CodeWorkspaceFile => WorkspacePathForm.FileInFolder,
        _ => WorkspacePathForm.Opaque,
    };

    /// <summary>
    /// The client's workspace placeholder when the snippet can name the active workspace portably — its folder,
    /// plus the file name for a workspace file — and <see langword="null"/> when it cannot: no workspace, an
    /// opaque path, a snippet placed in a code-workspace file's settings, or a client with no relative placeholder.
    /// </summary>
    private string? PortableTokenFor(McpClientTarget target) =>
        string.IsNullOrEmpty(WorkspacePath) || PathForm == WorkspacePathForm.Opaque || UsesCodeWorkspaceSettings(target)
            ? null
            : target.PortableWorkspaceToken;

    public string ServerKey => McpServerKey.For(WorkspacePath);

    private McpConfigSnippetRequest SnippetRequest =>
        new McpConfigSnippetRequest(SelectedClientTarget, IsHttpConfigSelected, ServerKey, EndpointUrl, WorkspaceArgument);

    private McpWorkspaceArgument WorkspaceArgument
    {
        get
        {
            if (string.IsNullOrEmpty(WorkspacePath))
                return McpWorkspaceArgument.Path("<workspace path>");

            var token = PortableTokenFor(SelectedClientTarget);
            // With no portable token, the snippet carries the absolute path and so ties it to this
            // machine.
            if (token is null)
                return McpWorkspaceArgument.Path(WorkspacePath);

            // A workspace file is inside its workspace folder, so the file stays as the tail below the
            // placeholder. A plain Folder path is the workspace itself, and the argument is the bare token.
            return PathForm == WorkspacePathForm.FileInFolder
                ? McpWorkspaceArgument.Token(token, Path.GetFileName(WorkspacePath))
                : McpWorkspaceArgument.Token(token, null);
        }
    }

    public string CommandLineExampleStdio =>
        $"prism-al.exe mcp-server-stdio {StdioWorkspaceArg}";

    public string InspectorCommandLineStdio =>
        $"npx @modelcontextprotocol/inspector {CommandLineExampleStdio}";

    private string StdioWorkspaceArg
    {
        get
        {
            var path = WorkspacePath;
            if (string.IsNullOrEmpty(path)) return "<workspace>";
            return path.Contains(' ') ? $"\"{path}\"" : path;
        }
    }

    // ---- Pipeline readiness ------------------------------------------------------------------
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsWorkspaceSymbolsAvailable), nameof(IsWorkspaceSymbolsLoading), nameof(IsWorkspaceSymbolsFailed))]
    private string workspaceSymbolsStatus = "Available";

    [ObservableProperty]
    private string workspaceSymbolsDescription = "Workspace symbol index is loaded.";

    public bool IsWorkspaceSymbolsAvailable => string.Equals(WorkspaceSymbolsStatus, "Available", StringComparison.OrdinalIgnoreCase);
    public bool IsWorkspaceSymbolsLoading => string.Equals(WorkspaceSymbolsStatus, "Loading", StringComparison.OrdinalIgnoreCase);
    public bool IsWorkspaceSymbolsFailed => string.Equals(WorkspaceSymbolsStatus, "Failed", StringComparison.OrdinalIgnoreCase);

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCodeGraphActive), nameof(IsCodeGraphLoading), nameof(IsCodeGraphNotStarted), nameof(IsCodeGraphFailed))]
    private string codeGraphStatus = "Not started";

    [ObservableProperty]
    private string codeGraphDescription = "Code graph has not been built. Open the Code Graph page to start it.";

    public bool IsCodeGraphActive => string.Equals(CodeGraphStatus, "Active", StringComparison.OrdinalIgnoreCase);
    public bool IsCodeGraphLoading => string.Equals(CodeGraphStatus, "Loading", StringComparison.OrdinalIgnoreCase);
    public bool IsCodeGraphNotStarted => string.Equals(CodeGraphStatus, "Not started", StringComparison.OrdinalIgnoreCase);
    public bool IsCodeGraphFailed => string.Equals(CodeGraphStatus, "Failed", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Reads the current availability of the host service's workspace symbol and code graph
    /// providers and projects them into the readiness properties the XAML binds. Called
    /// from the constructor and again on every poll tick.
    /// </summary>
    private void RefreshReadinessFromProviders()
    {
        var ws = service.WorkspaceProvider.Availability;
        // The branches are checked in order, and a state matching none of them leaves the
        // workspace-symbol text as it was. The code-graph branch instead always falls through to
        // "Not started".
        if (ws.IsAvailable)
        {
            WorkspaceSymbolsStatus = "Available";
            WorkspaceSymbolsDescription = "Workspace symbol index is loaded.";
        }
        else if (ws is WorkspaceAvailability.Loading wsLoading)
        {
            WorkspaceSymbolsStatus = "Loading";
            WorkspaceSymbolsDescription = $"Workspace symbol index is loading ({wsLoading.message}).";
        }
        else if (ws is WorkspaceAvailability.Failed wsFailed)
        {
            WorkspaceSymbolsStatus = "Failed";
            WorkspaceSymbolsDescription = $"Workspace symbol index failed to load: {wsFailed.error}";
        }

        var graph = service.CodeGraphProvider.Availability;
        if (graph.IsActive)
        {
            CodeGraphStatus = "Active";
            CodeGraphDescription = "Code graph is built and ready for graph-only tool calls.";
        }
        else if (graph is CodeGraphAvailability.Loading gLoading)
        {
            CodeGraphStatus = "Loading";
            CodeGraphDescription = $"Code graph is being built ({gLoading.message}). Graph-only tool calls return GraphServiceLoading until ready.";
        }
        else if (graph is CodeGraphAvailability.Failed gFailed)
        {
            CodeGraphStatus = "Failed";
            CodeGraphDescription = $"Code graph build failed: {gFailed.error}";
        }
        else
        {
            CodeGraphStatus = "Not started";
            CodeGraphDescription = "Code graph has not been built. Open the Code Graph page to start it; graph-only tool calls return GraphServiceUnavailable until then.";
        }
    }

    /// <summary>Whether the client configuration popup is open.</summary>
    [ObservableProperty]
    private bool isConfigPopupOpen;

    public int ToolCount => McpMetadata.Tools.Length;
    public int ResourceCount => McpMetadata.Resources.Length;

    public IReadOnlyList<ToolCategoryViewModel> ToolCategories { get; } =
        McpMetadata.ToolsByCategory
            .Select(pair => new ToolCategoryViewModel(
                McpToolCategoryModule.toDisplayName(pair.Item1),
                pair.Item2.Select(t => new ToolItemViewModel(t.Name, t.Description)).ToArray()))
            .ToArray();

    public IReadOnlyList<ResourceInfoViewModel> ResourceInfos { get; } =
        McpMetadata.Resources
            .Select(r => new ResourceInfoViewModel(r.Name, r.Title, r.Uri, r.MimeType))
            .ToArray();

    public McpHostServiceViewModel(IMcpHostService service, string? workspacePath, WorkspaceSourceType workspaceSourceType, IMcpServerPreferences preferences)
    {
        this.service = service;
        this.preferences = preferences;
        this.workspaceSourceType = workspaceSourceType;
        WorkspacePath = workspacePath;
        // IsRunning is set before Port. Setting Port starts the first debounced probe, which then
        // reads the correct running state.
        IsRunning = service.IsRunning;
        Port = ResolveInitialPort(service, preferences);
        SelectedClientTarget = ResolveInitialClientTarget(preferences);
        var transportIsHttp = preferences.LastConfigTransportIsHttp;
        // With no saved preference the snippet defaults to HTTP. The same value is saved back
        // through the change handler.
        IsHttpConfigSelected = transportIsHttp.IsSome ? transportIsHttp.Value : true;
        // Initial readiness is taken from the host service's providers so re-opening the page
        // shows the actual index/graph state, not a stale default. The poll below keeps it current.
        RefreshReadinessFromProviders();
        // Periodic check: every 10s, probe this port on loopback and refresh readiness.
        // Surfaces "another process now holds your port" through the same badge that already
        // tells the user it's free.
        pollTimer = new System.Threading.Timer(_ =>
        {
            _ = RefreshPortAvailabilityAsync();
            _ = SetOnUiAsync(RefreshReadinessFromProviders);
        }, null, PortPollInterval, PortPollInterval);
    }

    /// <summary>
    /// Re-probes availability this often while the page is open. Short enough that a free/busy
    /// flip announces itself shortly, long enough to stay off the hot path.
    /// </summary>
    private static readonly TimeSpan PortPollInterval = TimeSpan.FromSeconds(10);

    /// <summary>
    /// How long a successful heartbeat verdict holds before it fades and clears.
    /// </summary>
    private static readonly TimeSpan HeartbeatSuccessLinger = TimeSpan.FromSeconds(8);

    /// <summary>Failures linger longer than successes — they are the ones a user may not have noticed.</summary>
    private static readonly TimeSpan HeartbeatFailureLinger = TimeSpan.FromSeconds(20);

    /// <summary>How long the verdict spends fading before it clears.</summary>
    private static readonly TimeSpan HeartbeatFadeDuration = TimeSpan.FromMilliseconds(500);

    /// <summary>Cancels the pending verdict expiry when a new test starts or the page disposes.</summary>
    private CancellationTokenSource? heartbeatExpireCts;

    public void Dispose()
    {
        // Exchange makes Dispose run only once, even when called twice or from several threads at
        // the same time.
        if (Interlocked.Exchange(ref disposed, 1) != 0) return;
        // The timer is disposed first so that no new poll starts. A callback already running sees
        // the disposed flag and returns.
        pollTimer?.Dispose();
        // Each token source is taken out of its field before it is cancelled, so no debounce or
        // expiry path can reuse one that was already disposed.
        var cts = Interlocked.Exchange(ref portEditDebounceCts, null);
        cts?.Cancel();
        cts?.Dispose();
        var expireCts = Interlocked.Exchange(ref heartbeatExpireCts, null);
        expireCts?.Cancel();
        expireCts?.Dispose();
    }
}
