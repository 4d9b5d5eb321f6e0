using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Services.Dump.Canonical;
using Vallavan.Graph;
using Vallavan.Tests.WorkspaceQuery;

namespace Vallavan.Tests.Dump;

public sealed class RunnerTests
{
    /// The runner's symbol index and usages dump of a tiny workspace passes verify; a bad path gets an "invalid" row;
    /// a call has its line and text, an extension its object and relation.
    [Fact]
    public async Task Runner_dumps_symbol_index_and_usages_that_verify()
    {
        using var ws = await TinyWorkspace.LoadAsync("tableextension 50101 GreetingExt extends Greeting { }");
        string root = Path.Join(ws.Root, ".dump");
        var request = new Runner.DumpRequest(root, Runner.DumpScope.SymbolIndex | Runner.DumpScope.Usages, Runner.InsightsScope.All,
            ["prism:codeunit/Greeter/procedure/Greet", "prism:codeunit/", "prism:table/Greeting"]);
        var result = await FSharpAsync.StartAsTask(Runner.runAsync(ws.Index, FSharpOption<ICodeGraphService>.None, request), null, null);

        var verify = Verify.verify(root);
        Assert.True(verify.AllOk, string.Join("\n", verify.Checks.Where(c => !c.Ok).Select(c => c.Name + ": " + c.Detail)));
        string targets = File.ReadAllText(Path.Join(root, "usages", "filterTargets.ndjson"));
        Assert.Contains("\"resolved\"", targets);
        Assert.Contains("\"invalid\"", targets);
        Assert.Contains("\"usageCount\":2", File.ReadAllText(Path.Join(root, "usages", "filterParameters.ndjson")));
        string usages = File.ReadAllText(Path.Join(root, "usages", "usages.ndjson"));
        Assert.Contains("\"lineNo\":17,\"declarationPath\":\"Run\",\"usageFlags\":\"Current\",\"objectKind\":\"Codeunit\"", usages);
        Assert.Contains("\"lineText\":\"Greet('World');\"", usages);
        Assert.Contains("\"declarationPath\":\"\",\"relation\":\"Extends\",\"objectKind\":\"TableExtension\"", usages);
    }

    /// A usages dump with no target writes no stream, but its manifest.
    [Fact]
    public async Task Runner_writes_the_manifest_of_a_dump_without_streams()
    {
        using var ws = await TinyWorkspace.LoadAsync();
        string root = Path.Join(ws.Root, ".dump");
        var request = new Runner.DumpRequest(root, Runner.DumpScope.Usages, Runner.InsightsScope.All, []);
        await FSharpAsync.StartAsTask(Runner.runAsync(ws.Index, FSharpOption<ICodeGraphService>.None, request), null, null);

        Assert.True(Verify.verify(root).AllOk);
    }

    /// The insights and usages dump over the procedural graph the dump command starts: each object
    /// gets the insights of its own code (the codeunit's read, modification and commit; none on the
    /// table or its extension); a usage is keyed by its declaration with the ones around
    /// it (the two variables G), a page's SourceTable by the property, a query's data item by its
    /// name, and a page control's and a query column's usage has its line and text; and the graph
    /// node of a page action's OnAction declares the trigger.
    [Fact]
    public async Task Runner_dumps_each_objects_own_insights_and_usages_keyed_by_their_declaration_path()
    {
        using var ws = await TinyWorkspace.LoadAsync("""
            tableextension 50100 GreetingExt extends Greeting
            {
                fields { field(50100; Note; Text[50]) { } }
            }

            codeunit 50101 Poster
            {
                procedure Post()
                var
                    G: Record Greeting;
                begin
                    if G.FindSet() then
                        G.Modify(true);
                    Message('Posted');
                    Commit();
                end;

                procedure Unpost()
                var
                    G: Record Greeting;
                begin
                end;
            }

            page 50102 Card
            {
                SourceTable = Greeting;
                layout { area(Content) { field(CodeBox; Rec.Code) { } } }
                actions { area(Processing) { action(PostIt) { trigger OnAction() begin Message('Hi'); end; } } }
            }

            query 50103 Greetings
            {
                elements { dataitem(GreetingQ; Greeting) { column(CodeCol; Code) { } } }
            }
            """);
        ICodeGraphService graph = ProceduralGraphServer.New(new ProceduralGraphServerOptions(ws.Index, Serilog.Core.Logger.None), null);
        await FSharpAsync.StartAsTask(graph.StartAsync(CodeGraphDetail.Procedural, null), null, null);
        string root = Path.Join(ws.Root, ".dump");
        await FSharpAsync.StartAsTask(Runner.runAsync(ws.Index, FSharpOption<ICodeGraphService>.Some(graph),
            new Runner.DumpRequest(root, Runner.DumpScope.Insights | Runner.DumpScope.Usages, Runner.InsightsScope.All, ["prism:table/Greeting", "prism:table/Greeting/field/Code"])), null, null);

        string usages = File.ReadAllText(Path.Join(root, "usages", "usages.ndjson"));
        Assert.Contains("\"declarationPath\":\"Post/G\"", usages);
        Assert.Contains("\"declarationPath\":\"Unpost/G\"", usages);
        Assert.Contains("\"declarationPath\":\"Property SourceTable\"", usages);
        Assert.Contains("\"lineNo\":27,\"declarationPath\":\"CodeBox\"", usages);
        Assert.Contains("\"lineText\":\"layout { area(Content) { field(CodeBox; Rec.Code) { } } }\"", usages);
        Assert.Contains("\"declarationPath\":\"GreetingQ\",", usages);
        Assert.Contains("\"lineNo\":33,\"declarationPath\":\"GreetingQ/CodeCol\"", usages);
        int page = ws.Index.ObjectSymbols.Single(s => ws.Index.Type(s) == Vallavan.Syntax.ObjectType.Page);
        int onAction = graph.GraphIndex.Value.DeclarationIndices[page].MaxBy(p => p.Key).Value;
        var declaration = await FSharpAsync.StartAsTask(graph.GetDeclarationReferenceAsync(onAction, ws.Index), null, null);
        Assert.IsType<Vallavan.Semantics.DeclarationReference.TriggerDeclarationReference>(declaration.Value.Localize);

        var rows = File.ReadLines(Path.Join(root, "insights", "insights.ndjson")).Skip(1)
            .Select(l => System.Text.Json.JsonDocument.Parse(l).RootElement)
            .Select(r => string.Join(" ", new[] { "objectName", "proceduralName", "insightKind", "rimdTable", "rimdLabel" }
                .Select(f => r.TryGetProperty(f, out var v) ? v.GetString() : "-")));
        Assert.Equal(new[] { "Poster Post Commit - -", "Poster Post Rimd Greeting ModifyTrueDispatch", "Poster Post Rimd Greeting ReadDispatch" }, rows.Where(r => !r.StartsWith("Card ")).Order());
    }
}
