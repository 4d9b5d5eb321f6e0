/*
 * Tests the MCP code-graph tools against the tiny workspace and a procedural graph server.
 * InitializeAsync loads the workspace, starts the graph at Procedural detail and marks the graph
 * ready through the provider shared by the tools; DisposeAsync disposes the graph and then the
 * workspace. Helpers turn a prism path into a graph node id and unwrap a tool Result, failing with
 * its error text. Each test calls one tool and checks its entries or its Turtle text, including
 * how unknown ids, self paths, a bad Not expression and an object's flows are reported.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Syntax.PrismPath;
using Vallavan.Tests.WorkspaceQuery;

namespace Vallavan.Tests.Mcp;

/// The code-graph tools on the tiny workspace (Greeter.Run calls Greeter.Greet), with the
/// procedural graph service the MCP server starts, paired with the loaded index.
public sealed class GraphToolsTests : IAsyncLifetime
{
    /// <summary>
    /// Set in InitializeAsync, which xUnit runs before each test.
    /// </summary>
    TinyWorkspace ws;
    ICodeGraphService graph;
    /// <summary>
    /// The same provider instance is given to the readiness call and to every tool, which is how
    /// the tools reach the graph.
    /// </summary>
    readonly McpGraphServiceProvider provider = new McpGraphServiceProvider();

    public async Task InitializeAsync()
    {
        ws = await TinyWorkspace.LoadAsync();
        graph = ProceduralGraphServer.New(new ProceduralGraphServerOptions(ws.Index, Serilog.Core.Logger.None), null);
        // The progress sink is never observed.
        await FSharpAsync.StartAsTask(graph.StartAsync(CodeGraphDetail.Procedural, new Progress<CodeGraphStartProgressInfo>()), null, null);
        // Must run after StartAsync, so that the tools find a started graph through the provider.
        McpStartupReadiness.codeGraphReady(new McpWorkspaceProvider(), provider, new McpCodeGraphProvider(provider), ws.Index, graph);
    }

    public async Task DisposeAsync()
    {
        await graph.DisposeAsync();
        ws.Dispose();
    }

    /// <summary>
    /// Parses the path with the flag true and resolves it through the index and graph to a node id.
    /// </summary>
    async Task<int> nodeOf(string path) =>
        (await FSharpAsync.StartAsTask(PrismToolServiceHelper.getGraphNodeIdAsync(PrismPathModule.parseUriString(path, true), ws.Index, graph), null, null)).ResultValue;

    /// <summary>
    /// On Failure this throws with the tool's error and details, so a test fails with the tool's
    /// own message.
    /// </summary>
    static T success<T>(McpData.Result<T> result) =>
        result is McpData.Result<T>.Failure f ? throw new Xunit.Sdk.XunitException(f.error + " " + f.errorDetails) : ((McpData.Result<T>.Success)result).data;

    [Fact]
    public async Task Node_ids_come_back_as_prism_paths_and_unknown_ids_as_unresolved()
    {
        int greet = await nodeOf("prism:codeunit/Greeter/procedure/Greet");
        // The id 999999 is not a node, and it is reported under Unresolved with InvalidNodeId
        // instead of failing the whole request.
        var result = success(await new NodeIdsToPrismPathsTool(ws.Index, provider).NodeIdsToPrismPathsAsync(
            new NodeIdsToPrismPathsMcpData.Request(ListModule.OfSeq(new[] { greet, 999999 })), default));

        Assert.Equal("prism:codeunit/Greeter/procedure/Greet", Assert.Single(result.Entries).PrismPath);
        var unresolved = Assert.Single(result.Unresolved);
        Assert.Equal((999999, NodeIdsToPrismPathsMcpData.UnresolvedReason.InvalidNodeId), (unresolved.NodeId, unresolved.Reason));
    }

    /// <summary>
    /// Fails unless the tool answered with Turtle output.
    /// </summary>
    static string turtle(McpData.Result<McpData.RdfOutput> result) => Assert.IsType<McpData.RdfOutput.turtle>(success(result)).turtleData;

    [Fact]
    public async Task Contextualized_nodes_name_the_procedure_and_mark_unknown_ids()
    {
        int greet = await nodeOf("prism:codeunit/Greeter/procedure/Greet");
        string text = turtle(await new ContextualizeNodesTool(provider).ContextualizeNodesAsync(
            new ContextualizeNodesMcpData.Request(ListModule.OfSeq(new[] { greet, 999999 }), null), default));

        Assert.Contains("Greet", text);
        Assert.Contains("Greeter", text);
        // An unknown id gets an unresolved triple in the Turtle output.
        Assert.Contains("aln:999999 tool:unresolved true", text);
    }

    [Fact]
    public async Task Shortest_path_from_a_procedure_to_itself_has_length_zero()
    {
        int greet = await nodeOf("prism:codeunit/Greeter/procedure/Greet");
        string text = turtle(await new FindShortestPathTool(ws.Index, provider).FindShortestPathAsync(
            new FindShortestPathToolMcpData.Request("prism:codeunit/Greeter/procedure/Greet", "prism:codeunit/Greeter/procedure/Greet", null, null), default));
        // The start and end are the same procedure, so the path length is 0.
        Assert.Contains($"aln:{greet} tool:pathLength 0", text);
    }

    [Fact]
    public async Task Reachability_set_refuses_a_not_outside_an_and()
    {
        // The Not stands at the top level, not inside an And, so the tool refuses it with
        // InvalidRequest.
        var expr = ReachabilityMcpData.ReachabilityExpr.NewNot(
            ReachabilityMcpData.ReachabilityExpr.NewLeaf("prism:codeunit/Greeter/procedure/Run", FlowMcpData.FlowDirection.Out));
        var result = await new FindReachabilitySetTool(ws.Index, provider).FindReachabilitySetAsync(
            new ReachabilityMcpData.Request(expr, null, null, null, null), default);
        Assert.Equal(McpData.ErrorCode.InvalidRequest, Assert.IsType<McpData.Result<ReachabilityMcpData.ReachabilitySetResult>.Failure>(result).code);
    }

    [Fact]
    public async Task Flows_from_an_object_carry_the_hint_to_query_its_members()
    {
        int greeter = await nodeOf("prism:codeunit/Greeter");
        string text = turtle(await new FindFlowsTool(ws.Index, provider).FindFlowsAsync(
            new FlowMcpData.Request("prism:codeunit/Greeter", FlowMcpData.FlowDirection.Out, null, null, null, null), default));
        // An object node has no procedural flow of its own, so the answer carries a hint to query
        // its members.
        Assert.Contains($"aln:{greeter} tool:hint \"An object carries no procedural flow itself", text);
    }
}
