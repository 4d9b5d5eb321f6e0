namespace Vallavan.Remoting.Services;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Prism.Reporting;
using Vallavan.PrismCmd;
using Vallavan.Remoting.Interface.Models;
using Vallavan.Remoting.Interface.Models.Rpc;
using Vallavan.Semantics;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;
using Vallavan.Workspace;

/// <summary>
/// A workspace the desktop program holds open for one root: loaded as the command line's MCP server
/// loads it (McpServer.buildWorkspaceLifecycle: the symbol index, then the procedural code graph),
/// with the MCP host service for that root, and the answers of the command line's workspace calls
/// (its MCP endpoint, the declaration at a file offset, and the three result files).
/// </summary>
public sealed class OpenWorkspace : IAsyncDisposable
{
    OpenWorkspace(string root, WorkspaceSourceRef source, McpWorkspaceProvider workspace, McpGraphServiceProvider graph, McpCodeGraphProvider codeGraph, IMcpHostService host)
    {
        Root = root;
        Source = source;
        Workspace = workspace;
        Graph = graph;
        CodeGraph = codeGraph;
        Host = host;
    }

    /// <summary>The full path of the workspace folder or file; the key the program keeps it under.</summary>
    public string Root { get; }

    public string Name => Path.GetFileName(Root);

    public WorkspaceSourceRef Source { get; }

    public McpWorkspaceProvider Workspace { get; }

    public McpGraphServiceProvider Graph { get; }

    public McpCodeGraphProvider CodeGraph { get; }

    /// <summary>The MCP host service of this root (started and stopped by its MCP server page).</summary>
    public IMcpHostService Host { get; }

    /// <summary>The key of a workspace path: its full path without a trailing separator.</summary>
    public static string KeyOf(string path) => Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));

    /// <summary>
    /// Starts loading the workspace at <paramref name="path"/> and returns at once, while it loads.
    /// </summary>
    public static OpenWorkspace Open(string path, McpLicenseProvider licence, ILogger logger)
    {
        string root = KeyOf(path);
        var source = WorkspaceSourceRef.FromFilePath(root);
        if (source.IsError) throw new InvalidOperationException($"{root} is no AL workspace.");
        var (workspace, graph, codeGraph) = McpServer.buildWorkspaceLifecycle(source.ResultValue, logger, null, TextWriter.Null);
        var host = McpHostService.New(workspace, graph, codeGraph, licence, McpUpdateCheckSource.NotChecked, logger);
        return new OpenWorkspace(root, source.ResultValue, workspace, graph, codeGraph, host);
    }

    /// <summary>
    /// NotOpen for no workspace; otherwise whether its MCP host serves and on which port, ready
    /// when the workspace's symbols are available.
    /// </summary>
    public static RpcMcpEndpoint EndpointOf(OpenWorkspace open)
    {
        if (open is null) return new RpcMcpEndpoint { State = RpcMcpEndpointState.NotOpen };
        bool ready = open.Workspace.Availability.IsAvailable;
        return open.Host.IsRunning && open.Host.Port.IsSome
            ? new RpcMcpEndpoint { State = RpcMcpEndpointState.Serving, Port = open.Host.Port.Value, IsReady = ready }
            : new RpcMcpEndpoint { State = RpcMcpEndpointState.NotServing, IsReady = ready };
    }

    /// <summary>
    /// The loaded workspace, once its symbols are available (and, when <paramref name="graph"/>,
    /// once its code graph has been built or has failed); a failed load fails with its reason.
    /// </summary>
    public async Task<WorkspaceSnapshot> LoadedAsync(bool graph, CancellationToken cancellationToken)
    {
        while (true)
        {
            if (Workspace.Availability is WorkspaceAvailability.Failed failed) throw new InvalidOperationException(failed.error);
            if (Workspace.Availability.IsAvailable && !(graph && CodeGraph.Availability.IsLoading)) return Workspace.Snapshot;
            await Task.Delay(100, cancellationToken);
        }
    }

    /// <summary>
    /// The path of the most specific declaration at the definition's file offset, as
    /// location_to_prism_path finds it; null when the definition names no file.
    /// </summary>
    public async Task<PrismPath?> DefinitionAtAsync(ObjectDefinition definition, CancellationToken cancellationToken)
    {
        if (definition.FileUri is not { IsFile: true } file) return null;
        var snapshot = await LoadedAsync(false, cancellationToken);
        var found = await new LocationToPrismPathTool(snapshot.Symbols).LocationToPrismPathAsync(
            new LocationToPrismPathMcpData.Request(file.LocalPath, definition.WordOffset, McpData.PositionKind.Absolute), cancellationToken);
        return found switch
        {
            McpData.Result<LocationToPrismPathMcpData.Result>.Success success => PrismPathModule.parseUriString(success.data.PrismPathUri, true),
            McpData.Result<LocationToPrismPathMcpData.Result>.Failure failure => throw new InvalidOperationException(failure.error),
            _ => null,
        };
    }

    /// <summary>
    /// The objects of a request: its object type and a name equal ignoring case, in the given
    /// module only when one is given.
    /// </summary>
    int[] ObjectsOf(WorkspaceSymbolIndex symbols, string objectTypeName, string objectName, Guid moduleId)
    {
        var type = Typex_ObjectType.TryParseObjectType(objectTypeName ?? "");
        int[] found = [.. symbols.ObjectSymbols.Where(symbol => type.IsSome && symbols.Object(symbol).ObjectType == type.Value
            && string.Equals(symbols.Name(symbol), objectName, StringComparison.OrdinalIgnoreCase)
            && (moduleId == Guid.Empty || symbols.ModuleId(symbol) == moduleId))];
        return found.Length > 0 ? found : throw new InvalidOperationException($"No {objectTypeName} {objectName} in {Root}.");
    }

    /// <summary>
    /// The usages of the object (find_references' search of an object-level path over every
    /// object), written tab-separated by 020's usage writer: a row per usage site.
    /// </summary>
    public async Task WriteObjectUsagesAsync(FindObjectUsagesRequest request, CancellationToken cancellationToken)
    {
        var symbols = (await LoadedAsync(false, cancellationToken)).Symbols;
        var objects = ObjectsOf(symbols, request.ObjectTypeName, request.ObjectName, request.ModuleId);
        using var file = new StreamWriter(request.FileUri.LocalPath, false, new System.Text.UTF8Encoding(false));
        using var csv = new CsvWriter(file, new CsvConfiguration(CultureInfo.InvariantCulture) { Delimiter = "\t" });
        IUsageWriter writer = new CsvUsageWriter(csv);
        writer.WriteHeader(new PrismReportHeader(DateTimeOffset.Now, Source.Descriptor, ""));
        foreach (int symbol in objects)
        {
            var node = symbols.Object(symbol);
            var target = ((PrismPathLookupResult.Declaration)PrismPathIndexLookup.lookupPrismPath(SymbolsQuery.objectHeaderPath(node), symbols, null).ResultValue).Item;
            var search = new DeclarationReferenceSearchOptions(DeclarationTarget.NewSingle(target), FSharpValueOption<int>.NewValueSome(symbol),
                SearchObjectFilter.All, FSharpValueOption<bool>.ValueNone, FuncConvert.FromFunc<Link, bool>(_ => true));
            var found = await UsagesQuery.findAsync(new UsagesQueryOptions(symbols, search, true, cancellationToken, Log.Logger)).Invoke(cancellationToken);
            writer.WriteTargetObjectStart(node.QualifiedNameReference);
            writer.WriteTargetSiteStart(target);
            foreach (var usage in found.Usages) writer.WriteSourceSite(usage);
            writer.WriteTargetSiteStop();
            writer.WriteTargetObjectStop();
        }
        writer.WriteTrailer();
    }

    /// <summary>
    /// The immediate insights of the object and its members in the code graph
    /// (ICodeGraphService.FindImmediateInsightsAsync), as CSV: a row per insight with the Prism
    /// Paths of the node it belongs to and of the node it names.
    /// </summary>
    public async Task WriteImmediateInsightsAsync(ImmediateInsightsRequest request, CancellationToken cancellationToken)
    {
        var snapshot = await LoadedAsync(true, cancellationToken);
        if (snapshot.Graph is null) throw new InvalidOperationException($"The code graph of {Name} is not available: {CodeGraph.Availability}");
        var graph = snapshot.Graph.Value;
        var rows = new List<(int Node, Insight Insight)>();
        foreach (int symbol in ObjectsOf(snapshot.Symbols, request.ObjectTypeName, request.ObjectName, request.ModuleId))
        {
            // The graph answers an object by its node.
            if (graph.GraphIndex is null || !graph.GraphIndex.Value.ObjectIndex.TryGetValue(symbol, out var objectNode)) continue;
            var insights = await FSharpAsync.StartAsTask(graph.FindImmediateInsightsAsync(objectNode), null, FSharpOption<CancellationToken>.Some(cancellationToken));
            rows.AddRange(insights.SelectMany(node => node.Value.Select(insight => (node.Key, insight))));
        }
        var pathOf = await InsightMcpData.resolvePrismPathsAsync(snapshot.Symbols, graph,
            SetModule.OfSeq(rows.SelectMany(row => new[] { row.Node, row.Insight.NodeId })), cancellationToken);
        string PathOf(int node) => pathOf.Invoke(node) is { } path ? path.Value : node.ToString(CultureInfo.InvariantCulture);

        using var file = new StreamWriter(request.FileUri.LocalPath, false, new System.Text.UTF8Encoding(false));
        using var csv = new CsvWriter(file, CultureInfo.InvariantCulture);
        foreach (var field in new[] { "Declaration", "Insight", "Direction", "Node" }) csv.WriteField(field);
        csv.NextRecord();
        var lines = rows.Select(row => new[] { PathOf(row.Node), row.Insight.GetType().Name, row.Insight.Direction.ToString(), PathOf(row.Insight.NodeId) })
                        .OrderBy(fields => string.Join("\t", fields), StringComparer.Ordinal);
        foreach (var fields in lines)
        {
            foreach (var field in fields) csv.WriteField(field);
            csv.NextRecord();
        }
    }

    /// <summary>
    /// The workspace's diagnostics: the compilation unit errors as the parse-errors report writes
    /// them, then the rest of the diagnostics summary (DiagnosticsQuery.aggregate).
    /// </summary>
    public async Task WriteDiagnosticsAsync(WorkspaceDiagnosticsRequest request, CancellationToken cancellationToken)
    {
        var snapshot = await LoadedAsync(true, cancellationToken);
        string fileName = request.FileUri.LocalPath;
        await FSharpAsync.StartAsTask(ParseErrorsReport.saveTextFileAsync(new ParseErrorsReport.Options(fileName, snapshot.Symbols, null)), null, FSharpOption<CancellationToken>.Some(cancellationToken));
        var summary = DiagnosticsQuery.aggregate(snapshot.Symbols, snapshot.Graph, ((IMcpWorkspaceProvider)Workspace).NestedProjectAdvisories);
        var lines = new List<string> { "--------------------------------------------------------------------------------", $"Unresolved modules: {summary.UnresolvedModules.Length}" };
        lines.AddRange(summary.UnresolvedModules.Select(module => $"{module.Publisher} {module.Name} {module.Version} ({module.Id})"));
        lines.Add($"Unsupported runtime packages: {summary.RuntimePackageDiscoveryCount}");
        lines.Add($"Code graph translation issues: {(summary.HasCodeGraphTranslationIssues ? "yes" : "no")}");
        lines.Add($"Nested projects: {summary.NestedProjectAdvisories.Length}");
        lines.AddRange(summary.NestedProjectAdvisories.Select(nested => $"{nested.Severity}: {nested.NestedAppJsonPath} in {nested.ParentModuleDir}"));
        await File.AppendAllLinesAsync(fileName, lines, cancellationToken);
    }

    /// <summary>Stops the MCP host and lets the code graph go.</summary>
    public async ValueTask DisposeAsync()
    {
        await Host.DisposeAsync();
        if (Graph.Service is { } service) await service.Value.DisposeAsync();
    }
}
