namespace Vallavan.Prism.Desktop;

using System.Diagnostics;
using System.IO.Pipes;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using StreamJsonRpc;
using Vallavan.Remoting.Interface.Models;
using Vallavan.Remoting.Interface.Models.Rpc;
using Vallavan.Remoting.Interface.Services;
using Vallavan.Remoting.Services;
using Vallavan.Syntax.PrismPath;

/// <summary>
/// The desktop program's side of the command line's remoting: listens on the per-user pipe
/// (<see cref="RemoteServer.PipeName"/>) from the program's start and answers each connection's
/// <see cref="IPrismForALServer"/> calls on the UI thread. The workspace operations and the
/// workspaces' MCP endpoints are the program's own, handed in by the shell that owns the workspace
/// windows, in the way the window view models get theirs.
/// </summary>
public sealed class PrismForALServer(
    Func<Uri, RpcMcpEndpoint> mcpEndpointOf,
    Func<ObjectDefinition, CancellationToken, Task> goToDefinition,
    Func<Uri, PrismPath, Task> goToPrismPath,
    Func<Uri, Task> closeWorkspace,
    Func<FindObjectUsagesRequest, CancellationToken, Task> findObjectUsages,
    Func<ImmediateInsightsRequest, CancellationToken, Task> immediateInsights,
    Func<WorkspaceDiagnosticsRequest, CancellationToken, Task> workspaceDiagnostics,
    Func<ObjectSweepRequest, CancellationToken, Task> objectSweep) : IPrismForALServer, IDisposable
{
    /// <summary>
    /// 2: the calls of open and the developer commands; 3: GetMcpEndpoint.
    /// </summary>
    const int Version = 3;

    /// <summary>
    /// One request at a time: a call that arrives while another runs is answered Busy.
    /// </summary>
    readonly SemaphoreSlim gate = new(1, 1);

    readonly CancellationTokenSource stopping = new();

    /// <summary>
    /// Starts accepting connections; calls run on the dispatcher of the thread that starts the
    /// server.
    /// </summary>
    public void Start() => _ = ListenAsync(Dispatcher.CurrentDispatcher, stopping.Token);

    async Task ListenAsync(Dispatcher dispatcher, CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            var pipe = new NamedPipeServerStream(RemoteServer.PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
                                                 PipeTransmissionMode.Byte, PipeOptions.Asynchronous | PipeOptions.CurrentUserOnly);
            try
            {
                await pipe.WaitForConnectionAsync(cancellationToken);
            }
            catch (OperationCanceledException)
            {
                pipe.Dispose();
                return;
            }

            var rpc = new JsonRpc(pipe) { SynchronizationContext = new DispatcherSynchronizationContext(dispatcher) };
            rpc.AddLocalRpcMethod(IPrismForALServer.Methods.GetVersion, new Func<Task<int>>(GetVersionAsync));
            rpc.AddLocalRpcMethod(IPrismForALServer.Methods.Close, new Func<Task<PrismForALStatus>>(CloseAsync));
            rpc.AddLocalRpcMethod(IPrismForALServer.Methods.CloseWorkspace, new Func<string, CancellationToken, Task<PrismForALStatus>>(CloseWorkspaceAsync));
            rpc.AddLocalRpcMethod(IPrismForALServer.Methods.GotoDefinition, new Func<RpcObjectDefinition, CancellationToken, Task<PrismForALStatus>>(GotoDefinitionAsync));
            rpc.AddLocalRpcMethod(IPrismForALServer.Methods.GotoDefinition, new Func<string, string, int, int, string, int, CancellationToken, Task<PrismForALStatus>>(GotoDefinitionAsync));
            rpc.AddLocalRpcMethod(IPrismForALServer.Methods.ObjectSweep, new Func<RpcObjectSweepRequest, CancellationToken, Task<PrismForALStatus>>(ObjectSweepAsync));
            rpc.AddLocalRpcMethod(IPrismForALServer.Methods.TracingFailFast, new Func<RpcTracingFailFastRequest, CancellationToken, Task<PrismForALStatus>>(TracingFailFastAsync));
            rpc.AddLocalRpcMethod(IPrismForALServer.Methods.FindObjectUsages, new Func<RpcFindObjectUsagesRequest, CancellationToken, Task<PrismForALStatus>>(FindObjectUsagesAsync));
            rpc.AddLocalRpcMethod(IPrismForALServer.Methods.ImmediateInsights, new Func<RpcImmediateInsightsRequest, CancellationToken, Task<PrismForALStatus>>(ImmediateInsightsAsync));
            rpc.AddLocalRpcMethod(IPrismForALServer.Methods.WorkspaceDiagnostics, new Func<RpcWorkspaceDiagnosticsRequest, CancellationToken, Task<PrismForALStatus>>(WorkspaceDiagnosticsAsync));
            rpc.AddLocalRpcMethod(IPrismForALServer.Methods.NavigateToPrismPath, new Func<RpcNavigateToPrismPathRequest, CancellationToken, Task<PrismForALStatus>>(NavigateToPrismPathAsync));
            rpc.AddLocalRpcMethod(IPrismForALServer.Methods.GetMcpEndpoint, new Func<string, CancellationToken, Task<RpcMcpEndpoint>>(GetMcpEndpointAsync));
            rpc.StartListening();
            // The connection is dropped when the client goes away.
            _ = rpc.Completion.ContinueWith(_ => { rpc.Dispose(); pipe.Dispose(); }, TaskScheduler.Default);
        }
    }

    /// <summary>
    /// Runs one request behind the gate, or answers Busy without running it.
    /// </summary>
    async Task<PrismForALStatus> RunAsync(Func<Task> request)
    {
        if (!gate.Wait(0)) return PrismForALStatus.Busy;
        try
        {
            await request();
            return PrismForALStatus.Ok;
        }
        finally
        {
            gate.Release();
        }
    }

    /// <summary>
    /// Blank locations read as "empty:", as the request models read them.
    /// </summary>
    static Uri ToUri(string uri) => new(Uri.UnescapeDataString(string.IsNullOrWhiteSpace(uri) ? "empty:" : uri));

    public Task<int> GetVersionAsync() => Task.FromResult(Version);

    /// <summary>
    /// The answer goes out first; the shutdown is queued behind it on the dispatcher.
    /// </summary>
    public Task<PrismForALStatus> CloseAsync() =>
        RunAsync(() =>
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, () => Application.Current.Shutdown());
            return Task.CompletedTask;
        });

    public Task<PrismForALStatus> CloseWorkspaceAsync(string workspaceUri, CancellationToken cancellationToken) =>
        RunAsync(() => closeWorkspace(ToUri(workspaceUri)));

    public Task<PrismForALStatus> GotoDefinitionAsync(RpcObjectDefinition rpcObjectDefinition, CancellationToken cancellationToken) =>
        RunAsync(() => goToDefinition(new ObjectDefinition(rpcObjectDefinition), cancellationToken));

    public Task<PrismForALStatus> GotoDefinitionAsync(string workspaceUri, string fileUri, int line, int character, string word, int wordOffset, CancellationToken cancellationToken) =>
        GotoDefinitionAsync(new RpcObjectDefinition { Workspace = workspaceUri, File = fileUri, Line = line, Character = character, Word = word, WordOffset = wordOffset }, cancellationToken);

    public Task<PrismForALStatus> ObjectSweepAsync(RpcObjectSweepRequest objectSweepRequest, CancellationToken cancellationToken) =>
        RunAsync(() => objectSweep(new ObjectSweepRequest(objectSweepRequest), cancellationToken));

    public Task<PrismForALStatus> FindObjectUsagesAsync(RpcFindObjectUsagesRequest findObjectUsagesRequest, CancellationToken cancellationToken) =>
        RunAsync(() => findObjectUsages(new FindObjectUsagesRequest(findObjectUsagesRequest), cancellationToken));

    public Task<PrismForALStatus> ImmediateInsightsAsync(RpcImmediateInsightsRequest immediateInsightsRequest, CancellationToken cancellationToken) =>
        RunAsync(() => immediateInsights(new ImmediateInsightsRequest(immediateInsightsRequest), cancellationToken));

    public Task<PrismForALStatus> WorkspaceDiagnosticsAsync(RpcWorkspaceDiagnosticsRequest workspaceDiagnosticsRequest, CancellationToken cancellationToken) =>
        RunAsync(() => workspaceDiagnostics(new WorkspaceDiagnosticsRequest(workspaceDiagnosticsRequest), cancellationToken));

    /// <summary>
    /// The path is read as the go-to-path window reads it; one that does not parse fails the call
    /// with the parser's message.
    /// </summary>
    public Task<PrismForALStatus> NavigateToPrismPathAsync(RpcNavigateToPrismPathRequest navigateToPrismPathRequest, CancellationToken cancellationToken) =>
        RunAsync(() => goToPrismPath(ToUri(navigateToPrismPathRequest.Workspace), PrismPathModule.parseUriString(navigateToPrismPathRequest.Path, true)));

    /// <summary>
    /// Fails fast on the traces of one of WPF's trace sources, named as WPF names them (e.g.
    /// System.Windows.Data for binding failures), at the levels asked; disabling removes that.
    /// </summary>
    public Task<PrismForALStatus> TracingFailFastAsync(RpcTracingFailFastRequest tracingFailFastRequest, CancellationToken cancellationToken)
    {
        var request = new TracingFailFastRequest(tracingFailFastRequest);
        var sources = typeof(PresentationTraceSources).GetProperties(BindingFlags.Public | BindingFlags.Static)
                                                      .Where(property => property.PropertyType == typeof(TraceSource))
                                                      .Select(property => (TraceSource)property.GetValue(null)!)
                                                      .ToList();
        var source = sources.FirstOrDefault(traceSource => traceSource.Name == request.Source)
                     ?? throw new ArgumentException($"Unknown trace source: {request.Source}");

        foreach (var listener in source.Listeners.OfType<FailFastTraceListener>().ToList())
            source.Listeners.Remove(listener);

        if (request.Enabled)
        {
            // Refresh turns WPF tracing on but reloads every source's level, so the levels in force
            // are put back.
            var levels = sources.Select(traceSource => traceSource.Switch.Level).ToList();
            PresentationTraceSources.Refresh();
            for (var i = 0; i < sources.Count; i++) sources[i].Switch.Level = levels[i];
            source.Switch.Level |= request.SourceLevels;
            source.Listeners.Add(new FailFastTraceListener(request.SourceLevels));
        }
        return Task.FromResult(PrismForALStatus.Ok);
    }

    /// <summary>
    /// NotOpen when no workspace window has that workspace; otherwise whether its MCP host serves,
    /// on which port, and whether the workspace's symbols are loaded.
    /// </summary>
    public Task<RpcMcpEndpoint> GetMcpEndpointAsync(string workspaceUri, CancellationToken cancellationToken) =>
        Task.FromResult(mcpEndpointOf(ToUri(workspaceUri)));

    public void Dispose()
    {
        stopping.Cancel();
        stopping.Dispose();
    }

    sealed class FailFastTraceListener : TraceListener
    {
        public FailFastTraceListener(SourceLevels levels) => Filter = new EventTypeFilter(levels);

        public override void TraceEvent(TraceEventCache? eventCache, string source, TraceEventType eventType, int id, string? message)
        {
            if (Filter is null || Filter.ShouldTrace(eventCache, source, eventType, id, message, null, null, null))
                Environment.FailFast($"{source}: {message}");
        }

        public override void TraceEvent(TraceEventCache? eventCache, string source, TraceEventType eventType, int id, string? format, params object?[]? args) =>
            TraceEvent(eventCache, source, eventType, id, args is null ? format : string.Format(format!, args));

        public override void Write(string? message) { }

        public override void WriteLine(string? message) { }
    }
}
