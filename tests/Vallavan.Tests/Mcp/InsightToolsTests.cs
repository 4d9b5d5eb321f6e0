/*
 * Runs each insight tool (flows, commits, user actions, event publishers and record reads,
 * inserts, modifies and deletes) against a small AL workspace and checks what it answers and what
 * it refuses. Every test first calls loadAsync, which writes the workspace files, indexes them,
 * builds and starts a procedural graph and records both on a new graph provider. The tools are
 * then built from that index and provider, as the server builds them. Their answers are
 * McpData.Result unions: success unwraps the Success case, and the failure checks cast to Failure.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Tests.Mcp;

/// The insight tools on a workspace written to a temp folder, with the procedural code graph the
/// MCP server builds from it: a page action runs a codeunit procedure that inserts a record,
/// raises an integration event and commits.
public sealed class InsightToolsTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for every test, so each test writes into its own folder, and
    /// Dispose removes that folder with everything in it.
    /// </summary>
    readonly string root = Directory.CreateTempSubdirectory("mcp-insight-").FullName;

    public void Dispose() => Directory.Delete(root, true);

    /// <summary>
    /// The prism path of Greeter.Save, the procedure most requests start from; requests take it as
    /// a string, not as a parsed path.
    /// </summary>
    const string Save = "prism:codeunit/Greeter/procedure/Save";

    /// <param name="extraAl">More AL source, written as Extra.al beside Hello.al.</param>
    async Task<(WorkspaceSymbolIndex, McpGraphServiceProvider)> loadAsync(string extraAl = null)
    {
        // Extra.al goes into the same root as Hello.al, so one load indexes both, and tests can
        // add tables, codeunits and triggers that refer to Greeting.
        if (extraAl != null) File.WriteAllText(Path.Join(root, "Extra.al"), extraAl);
        File.WriteAllText(Path.Join(root, "app.json"),
            """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
        File.WriteAllText(Path.Join(root, "Hello.al"), """
            table 50100 Greeting
            {
                fields
                {
                    field(1; Code; Code[20]) { }
                }
            }

            codeunit 50100 Greeter
            {
                [IntegrationEvent(false, false)]
                procedure OnGreeted()
                begin
                end;

                procedure Save()
                var
                    G: Record Greeting;
                begin
                    G.Code := 'A';
                    G.Insert();
                    OnGreeted();
                    Commit();
                end;
            }

            page 50100 Greetings
            {
                SourceTable = Greeting;

                actions
                {
                    area(Processing)
                    {
                        action(SaveIt)
                        {
                            trigger OnAction()
                            var
                                C: Codeunit Greeter;
                            begin
                                C.Save();
                            end;
                        }
                    }
                }
            }
            """);
        // Indexes the folder with the same loader the find-usages tests use, so the symbols match
        // what those tests see.
        var symbols = await Vallavan.Tests.Semantics.FindUsagesTests.LoadAsync(root);

        // The graph server is built over the index just loaded, with a logger that writes nothing.
        ICodeGraphService graph = ProceduralGraphServer.New(new ProceduralGraphServerOptions(symbols, Serilog.Core.Logger.None), null);
        // The start is awaited to the end before the generation is recorded, so no tool ever sees
        // a graph that is still being built.
        await FSharpAsync.StartAsTask(graph.StartAsync(CodeGraphDetail.Procedural, null), null, null);
        var graphProvider = new McpGraphServiceProvider();
        // Pairs the index with the started graph in one snapshot; the tools reach the graph
        // through this provider, not directly.
        graphProvider.RecordGeneration(new WorkspaceSnapshot(symbols, FSharpOption<ICodeGraphService>.Some(graph)));
        return (symbols, graphProvider);
    }

    /// <summary>
    /// Assert.IsType with the exact Success case fails the test on a Failure, so a test that uses
    /// success also asserts that the call succeeded.
    /// </summary>
    static InsightMcpData.InsightResultSet<T> success<T>(McpData.Result<InsightMcpData.InsightResultSet<T>> result) =>
        Assert.IsType<McpData.Result<InsightMcpData.InsightResultSet<T>>.Success>(result).data;

    /// <summary>
    /// Some(true) for the optional flags of a request; which flag it sets depends on where it
    /// stands in that request.
    /// </summary>
    static FSharpOption<bool> yes => FSharpOption<bool>.Some(true);

    [Fact]
    public async Task Find_flows_links_the_page_action_through_its_trigger_to_the_codeunit_procedure()
    {
        var (symbols, graph) = await loadAsync();
        // Runs FindFlowsTool from Save in one direction, insists on a successful turtle RDF answer
        // and returns its text.
        async Task<string> flows(FlowMcpData.FlowDirection direction) => Assert.IsType<McpData.RdfOutput.turtle>(Assert.IsType<McpData.Result<McpData.RdfOutput>.Success>(
            await new FindFlowsTool(symbols, graph).FindFlowsAsync(new FlowMcpData.Request(Save, direction, null, null, null, null), default)).data).turtleData;
        // Inbound from Save reaches the page action through its OnAction trigger, the only caller
        // of Save.
        var inbound = await flows(FlowMcpData.FlowDirection.In);
        Assert.Contains("a :PageAction", inbound);
        Assert.Contains("\"OnAction\"", inbound);
        // Outbound from Save shows the record Insert, the Commit and the event it raises;
        // G.Insert() has no argument, so it appears as the InsertFalseDispatch kind.
        var outbound = await flows(FlowMcpData.FlowDirection.Out);
        Assert.Contains("a :InsertFalseDispatch", outbound);
        Assert.Contains("\"Commit\"", outbound);
        Assert.Contains("\"OnGreeted\"", outbound);
        // Starting from the action itself, the outbound flow reaches Save one call away.
        var fromAction = Assert.IsType<McpData.RdfOutput.turtle>(Assert.IsType<McpData.Result<McpData.RdfOutput>.Success>(await new FindFlowsTool(symbols, graph).FindFlowsAsync(
            new FlowMcpData.Request("prism:page/Greetings/action/SaveIt", FlowMcpData.FlowDirection.Out, null, null, null, null), default)).data).turtleData;
        Assert.Contains("\"Save\"", fromAction);
    }

    [Fact]
    public async Task Find_commits_answers_a_member_with_an_exact_count_and_refuses_an_unknown_one()
    {
        var (symbols, graph) = await loadAsync();
        // Save holds the only Commit, so exactly one item comes back, and it names Save as the
        // procedure.
        var set = success(await new FindCommitsTool(symbols, graph).FindCommitsAsync(
            new FindCommitsMcpData.Request(Save, null, yes, null), default));
        Assert.Equal(1, set.Count);
        Assert.Equal(Save, Assert.Single(set.Items.Value).ProceduralPrismPathUri.Value);
        // One item fits on one page, so the total count matches Count.
        Assert.Equal(1, set.Pagination.Value.TotalCount);

        // A member the workspace lacks is a failure, not an empty success.
        var missing = await new FindCommitsTool(symbols, graph).FindCommitsAsync(
            new FindCommitsMcpData.Request("prism:codeunit/Greeter/procedure/Nope", null, null, null), default);
        Assert.True(missing.IsFailure);
    }

    [Fact]
    public async Task Find_user_actions_finds_the_page_action_and_on_an_object_hints_at_its_members_and_runtime_nodes()
    {
        var (symbols, graph) = await loadAsync();
        // Asked from Save, the tool finds the one page action that leads to it.
        var actions = success(await new FindUserActionsTool(symbols, graph).FindUserActionsAsync(
            new FindUserActionsMcpData.Request(Save, null, yes, null), default));
        Assert.Equal(1, actions.Count);
        // Asked from the page object itself, the tool finds no action but gives a hint that points
        // to the members' runtime paths.
        var set = success(await new FindUserActionsTool(symbols, graph).FindUserActionsAsync(
            new FindUserActionsMcpData.Request("prism:page/Greetings", null, null, null), default));
        Assert.Equal(0, set.Count);
        Assert.Contains("/runtime/", set.Hint.Value);
    }

    [Fact]
    public async Task Find_event_publishers_at_metrics_level_leaves_out_items_and_paging()
    {
        var (symbols, graph) = await loadAsync();
        // Metrics level keeps only the count: one event, OnGreeted, and neither items nor
        // pagination.
        var set = success(await new FindEventPublishersTool(symbols, graph).FindEventPublishersAsync(new FindEventPublishersMcpData.Request(
            Save, FSharpOption<InsightMcpData.InsightLevel>.Some(InsightMcpData.InsightLevel.Metrics), null, null), default));
        Assert.Equal(1, set.Count);
        Assert.Null(set.Items);
        Assert.Null(set.Pagination);
    }

    [Fact]
    public async Task Find_rimd_finds_the_insert_with_its_nearest_procedure_and_checks_its_table_filters_before_querying()
    {
        var (symbols, graph) = await loadAsync();
        var tool = new FindRimdTool(symbols, graph);
        // Starting from the action with a table filter on Greeting, the only operation is the
        // insert, and it is credited to Save, the nearest procedure, not to the action.
        var set = success(await tool.FindRimdAsync(new FindRimdMcpData.Request(
            "prism:page/Greetings/action/SaveIt", null, null, FSharpOption<string>.Some("Greeting"), null, null, yes, yes, null), default));
        var insert = Assert.Single(set.Items.Value);
        Assert.Equal(FindRimdMcpData.RimdOperation.Insert, insert.Operation.Value);
        Assert.Equal(Save, Assert.Single(insert.Procedurals.Value).PrismPathUri.Value);

        // A namespace filter that is not a valid namespace is refused as InvalidRequest before any
        // query runs.
        var badNamespace = await tool.FindRimdAsync(new FindRimdMcpData.Request(
            Save, null, FSharpOption<string>.Some("not a namespace!"), null, null, null, null, null, null), default);
        // A direct cast to Failure throws on a Success, which also fails the test.
        Assert.Equal(McpData.ErrorCode.InvalidRequest, ((McpData.Result<InsightMcpData.InsightResultSet<FindRimdMcpData.ResultItem>>.Failure)badNamespace).code);
        // A module id that names no module of this workspace is refused as ModuleNotFound.
        var unknownModule = await tool.FindRimdAsync(new FindRimdMcpData.Request(
            Save, null, null, null, FSharpOption<Guid>.Some(Guid.Empty), null, null, null, null), default);
        Assert.Equal(McpData.ErrorCode.ModuleNotFound, ((McpData.Result<InsightMcpData.InsightResultSet<FindRimdMcpData.ResultItem>>.Failure)unknownModule).code);

        // The read-back of a returned item: the node's label and the object that holds it.
        var g = PrismToolServiceHelper.requireGraphServiceFor(graph, symbols);
        // Parses the Save URI and resolves it to its graph node id; ResultValue throws if the
        // lookup failed.
        int node = (await FSharpAsync.StartAsTask(PrismToolServiceHelper.getGraphNodeIdAsync(
            Vallavan.Syntax.PrismPath.PrismPathModule.parseUriString(Save, true), symbols, g), null, null)).ResultValue;
        // The call resolves a set of node ids and returns a lookup from id to option; for Save the
        // owning object is Greeter.
        var identity = (await InsightMcpData.resolveNodeIdentitiesAsync(g, SetModule.Singleton(node), default)).Invoke(node).Value;
        Assert.Equal("Greeter", symbols.Object(identity.Item2.Item).Name);
    }

    [Fact]
    public async Task Find_rimd_finds_reads_modify_all_and_what_the_table_trigger_it_runs_does()
    {
        // Tally's OnModify trigger inserts a Greeting, and Bump reads Tally with FindSet and then
        // calls ModifyAll with true, so that trigger runs for each record.
        var (symbols, graph) = await loadAsync("""
            table 50101 Tally
            {
                fields { field(1; Code; Code[20]) { } }

                trigger OnModify()
                var
                    G: Record Greeting;
                begin
                    G.Insert();
                end;
            }

            codeunit 50101 Counter
            {
                procedure Bump()
                var
                    T: Record Tally;
                begin
                    if T.FindSet() then
                        T.ModifyAll(Code, 'X', true);
                end;
            }
            """);
        var set = success(await new FindRimdTool(symbols, graph).FindRimdAsync(new FindRimdMcpData.Request(
            "prism:codeunit/Counter/procedure/Bump", null, null, null, null, null, yes, yes, null), default));
        // Three rows: the read and the modify in Bump, and the insert credited to the trigger that
        // ModifyAll runs; Order sorts both lists, so the order the tool returns them in does not
        // matter.
        Assert.Equal(new[] { "Insert Greeting prism:table/Tally/trigger/OnModify", "Modify Tally prism:codeunit/Counter/procedure/Bump", "Read Tally prism:codeunit/Counter/procedure/Bump" },
            set.Items.Value.Select(i => $"{i.Operation.Value} {i.TableName.Value} {Assert.Single(i.Procedurals.Value).PrismPathUri.Value}").Order());
    }

    [Fact]
    public async Task Find_rimd_counts_a_record_method_without_parentheses_and_reaches_a_table_extension_trigger()
    {
        // A.Modify has no parentheses and still counts as a call; G.Modify(true) runs
        // OnAfterModify of the table extension on Greeting.
        var (symbols, graph) = await loadAsync("""
            table 50102 Audit
            {
                fields { field(1; Code; Code[20]) { } }
            }

            tableextension 50100 GreetingExt extends Greeting
            {
                trigger OnAfterModify()
                var
                    A: Record Audit;
                begin
                    A.Modify;
                end;
            }

            codeunit 50102 Editor
            {
                procedure Edit()
                var
                    G: Record Greeting;
                begin
                    G.Modify(true);
                end;
            }
            """);
        var set = success(await new FindRimdTool(symbols, graph).FindRimdAsync(new FindRimdMcpData.Request(
            "prism:codeunit/Editor/procedure/Edit", null, null, null, null, null, yes, yes, null), default));
        // The Audit modify is credited to the table extension trigger, and the Greeting modify to
        // Edit.
        Assert.Equal(new[] { "Modify Audit prism:tableextension/GreetingExt/trigger/OnAfterModify", "Modify Greeting prism:codeunit/Editor/procedure/Edit" },
            set.Items.Value.Select(i => $"{i.Operation.Value} {i.TableName.Value} {Assert.Single(i.Procedurals.Value).PrismPathUri.Value}").Order());
    }
}
