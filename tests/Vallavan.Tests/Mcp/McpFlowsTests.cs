using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Client;
using Vallavan.Graph;
using Vallavan.Graph.Server;
using Vallavan.License;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Tests.Graph;

namespace Vallavan.Tests.Mcp;

/// find_flows over HTTP below the licence check, on the procedural graph and on the graph server
/// stand-in: a page control's OnValidate validates the field (named in another case), whose
/// OnValidate calls Knot; and W.Knot; without parentheses; the table's Knot inserts Rec, whose table
/// extension's OnAfterInsert modifies Rec, which raises the table's OnAfterModifyEvent for its
/// subscriber; both paths give the same flows, an edge to a node reached before (the table's
/// OnInsert inserting a ledger entry Keeper's Knot inserts too) among them. A page action's
/// Report.Run runs a data item's OnAfterGetRecord (a path of its own too), which calls Knot's second overload; it runs a
/// TableNo codeunit whose Rec.Modify modifies the table and calls an interface, whose procedure
/// flows to its implementation; a page extension's added action and its modification of the page's
/// action call a procedure; Keeper's procedure taking a RecordRef Rec leaves its flows whole. A Text[20]
/// local, a table's field, Rec's field, a text literal and K.Title (a Text procedure's call without parentheses) flow to Keeper's Note(Line: Text), declared after Note(Level: Integer);
/// Note; to Note(). A report extension's added data item and its modify(Header) run with the report, an xmlport's
/// field element trigger with Xmlport.Run; with maxDepth both paths mark the same nodes unexplored. A codeunit
/// variable's Run(Rec), a report variable's RunModal() and Xmlport.Import run their objects' triggers.
/// A table extension's procedure called on a record (a codeunit's, a page extension's Rec), a base page's procedure and its
/// result's from the page's extension, and this.Pour() flow to their declarations. A report's request page control trigger and
/// OnOpenPage, the trigger of a control a report extension adds to it and an xmlport's request page OnOpenPage flow to what they call.
/// A page's Note(Title()), Title its source table's Text procedure, takes Note(Line: Text) and calls Title; an xmlport's CurrXMLport.Fly() flows to its Fly.
/// A codeunit variable's Run(Hive) calls the codeunit's own Run procedure; Report.Run runs the report's request page OnOpenPage, Report.SaveAs not.
public sealed class McpFlowsTests : IDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory("mcp-flows-").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    [Fact]
    public async Task Field_control_and_extension_triggers_calls_without_parentheses_database_event_subscribers_overloads_runs_and_interfaces_flow_alike_on_both_graph_paths()
    {
        File.WriteAllText(Path.Join(folder, "app.json"),
            """{ "id": "11111111-2222-3333-4444-555555555557", "name": "Hive", "publisher": "Me", "version": "1.0.0.0" }""");
        File.WriteAllText(Path.Join(folder, "Hive.al"), """
            table 50100 Beehive
            {
                fields
                {
                    field(1; Code; Code[20]) { }
                    field(2; "Hull Code"; Code[20]) { trigger OnValidate() var W: Codeunit Keeper; begin Knot; W.Knot; end; }
                    field(3; Remark; Text[50]) { }
                }
                trigger OnInsert() var Ledger: Record "Honey Ledger"; begin Ledger.Insert(true); end;
                local procedure Knot() begin Insert(true); end;
                local procedure Jot() var K: Codeunit Keeper; begin K.Note(Remark); K.Note(Rec.Remark); end;
            }
            table 50101 "Honey Ledger" { fields { field(1; "Entry No."; Integer) { } } }
            tableextension 50100 "Beehive Ext" extends Beehive
            {
                trigger OnAfterInsert() begin Rec.Modify(false); end;
            }
            table 50170 Wax { fields { field(1; Code; Code[20]) { } } }
            tableextension 50170 "Wax Ext" extends Wax { procedure Melt() begin end; }
            page 50170 "Wax Card" { SourceTable = Wax; actions { area(Processing) { } } procedure Mold(): Codeunit "Wax Works" begin end; }
            pageextension 50170 "Wax Card Ext" extends "Wax Card" { actions { addlast(Processing) { action(MeltNow) { trigger OnAction() begin Rec.Melt(); Mold().Pour(); end; } } } }
            codeunit 50172 "Wax Works" { procedure Pour() begin end; procedure Heat(var W: Record Wax) begin W.Melt(); this.Pour(); end; }
            page 50100 "Beehive Card"
            {
                SourceTable = Beehive;
                layout { area(Content) { field(HullBox; Rec."Hull Code") { trigger OnValidate() begin Rec.Validate("hull code", 'H1'); end; } } }
                actions { area(Processing) { action(PrintNow) { trigger OnAction() begin Report.Run(Report::"Hive Report"); end; } } }
            }
            pageextension 50100 "Beehive Card Ext" extends "Beehive Card"
            {
                actions
                {
                    addlast(Processing) { action(PressNow) { trigger OnAction() begin Press(); end; } }
                    modify(PrintNow) { trigger OnAfterAction() begin Press(); end; }
                }
                local procedure Press() begin Rec.Modify(true); end;
            }
            report 50100 "Hive Report"
            {
                dataset { dataitem(Header; Beehive) { trigger OnAfterGetRecord() var W: Codeunit Keeper; begin W.Knot(Header); end; } }
            }
            page 50101 "Frame Part" { PageType = ListPart; SourceTable = Beehive; procedure Refresh() begin end; }
            page 50102 "Hive Board"
            {
                layout { area(Content) { part(Frames; "Frame Part") { } } }
                actions { area(Processing) { action(Redo) { trigger OnAction() var Hive: Record Beehive; begin CurrPage.Frames.Page.Refresh(); Get(1).Stamp(Hive); end; } } }
                local procedure Refresh() begin end;
                local procedure Get(No: Integer): Codeunit "Hive Stamp" begin end;
                local procedure Stamp(var Hive: Record Beehive) begin end;
            }
            report 50101 "Brood Report" { dataset { dataitem(Brood; Beehive) { trigger OnAfterGetRecord() begin Brood.Modify(true); end; } } }
            codeunit 50101 Stamper { TableNo = Beehive; trigger OnRun() begin Rec.Modify(false); end; }
            interface IStamp { procedure Stamp(var Hive: Record Beehive); }
            codeunit 50102 "Hive Stamp" implements IStamp { procedure Stamp(var Hive: Record Beehive) begin Hive.Rename('X'); end; }
            page 50192 "Cell Card" { actions { area(Processing) { action(CapCell) { } } } trigger OnOpenPage() begin end; }
            codeunit 50192 "Cell Watch"
            {
                procedure Show() begin Page.Run(Page::"Cell Card"); end;
                [EventSubscriber(ObjectType::Page, Page::"Cell Card", 'OnOpenPageEvent', '', false, false)]
                local procedure OnCellOpened() begin end;
                [EventSubscriber(ObjectType::Page, Page::"Cell Card", 'OnAfterActionEvent', 'capCell', false, false)]
                local procedure OnCellCapped() begin end;
            }
            reportextension 50160 "Hive Report Ext" extends "Hive Report" { dataset { addlast(Header) { dataitem(Cell; "Honey Ledger") { trigger OnAfterGetRecord() var C: Codeunit Comb; begin C.Fill(); end; } }
                modify(Header) { trigger OnBeforePreDataItem() var C: Codeunit Comb; begin C.Seal(); end; } } }
            xmlport 50160 "Hive Export" { schema { textelement(Root) { tableelement(HiveRow; Beehive) { fieldelement(HullNo; HiveRow."Hull Code") { trigger OnBeforePassField() var C: Codeunit Comb; begin C.Drain(); end; } } } } }
            codeunit 50160 Comb { procedure Fill() begin end; procedure Seal() begin end; procedure Drain() begin end; procedure Export() begin Xmlport.Run(Xmlport::"Hive Export"); end; }
            codeunit 50170 "Order Desk"
            {
                procedure Dispatch(var Hive: Record Beehive; InStr: InStream) var Release: Codeunit "Hive Release"; Printout: Report "Order Sheet";
                begin Release.Run(Hive); Printout.SetTableView(Hive); Printout.RunModal(); Xmlport.Import(Xmlport::"Part Import", InStr); end;
            }
            codeunit 50171 "Hive Release" { TableNo = Beehive; trigger OnRun() begin end; }
            report 50170 "Order Sheet" { dataset { dataitem(Sheet; Beehive) { trigger OnAfterGetRecord() begin end; } } }
            xmlport 50170 "Part Import" { schema { textelement(PartRoot) { trigger OnAfterAssignVariable() begin end; } } }
            report 50180 "Comb Sheet" { requestpage { layout { area(Content) { group(Opts) { field(FillBox; DoFill) { trigger OnValidate() var C: Codeunit Comb; begin C.Fill(); end; } } } }
                trigger OnOpenPage() var C: Codeunit Comb; begin C.Seal(); end; } var DoFill: Boolean; }
            reportextension 50180 "Comb Sheet Ext" extends "Comb Sheet" { requestpage { layout { addafter(FillBox) { field(DrainBox; DoDrain) { trigger OnValidate() var C: Codeunit Comb; begin C.Drain(); end; } } } } var DoDrain: Boolean; }
            xmlport 50180 "Comb Port" { schema { textelement(CombRoot) { } } requestpage { trigger OnOpenPage() var C: Codeunit Comb; begin C.Export(); end; } }
            table 50190 Swarm { fields { field(1; Code; Code[20]) { } } procedure Title(): Text begin end; }
            page 50190 "Swarm Card" { SourceTable = Swarm; procedure Note(Level: Integer) begin end; procedure Note(Line: Text) begin end; local procedure Buzz() begin Note(Title()); end; }
            xmlport 50190 "Swarm Port" { schema { textelement(SwarmRoot) { } } trigger OnPreXmlPort() begin CurrXMLport.Fly(); end; procedure Fly() begin end; }
            codeunit 50190 "Smoke Engine" { procedure Run(var Hive: Record Beehive) begin end; }
            report 50190 "Smoke Sheet" { requestpage { trigger OnOpenPage() begin end; } trigger OnPreReport() begin end; }
            codeunit 50191 Smoker { procedure Puff(var Hive: Record Beehive) var Engine: Codeunit "Smoke Engine"; begin Engine.Run(Hive); Report.Run(Report::"Smoke Sheet", true, false, Hive); end;
                procedure Quiet(Out: OutStream) begin Report.SaveAs(Report::"Smoke Sheet", '', ReportFormat::Pdf, Out); end; }
            codeunit 50100 Keeper
            {
                procedure Knot() var Ledger: Record "Honey Ledger"; begin Ledger.Insert(true); end;
                procedure Knot(var Hive: Record Beehive) var Stamp: Interface IStamp; begin Codeunit.Run(Codeunit::Stamper, Hive); Stamp.Stamp(Hive); end;
                local procedure Tally(Rec: RecordRef) begin Commit(); end;
                procedure Note(Level: Integer) begin end;
                procedure Note(Line: Text) begin end;
                procedure Note() begin end;
                local procedure Scrawl() var Line: Text[20]; begin Note(Line); end;
                local procedure Tidy() begin Note; end;
                local procedure Hum() begin Note('Buzz'); end;
                procedure Title(): Text begin end;
                local procedure Drone() var K: Codeunit Keeper; begin Note(K.Title); end;

                [EventSubscriber(ObjectType::Table, Database::Beehive, 'OnAfterModifyEvent', '', false, false)]
                local procedure OnHiveModified(var Rec: Record Beehive) begin end;
            }
            """);
        var index = await Vallavan.Tests.Semantics.FindUsagesTests.LoadAsync(folder);
        var java = FSharpOption<JavaRuntimeSettings>.Some(new JavaRuntimeSettings(TurtleSparqlTests.StandIn, null, false));
        var standIn = GraphServerService.New(new GraphServerServiceOptions(index.FileProvider, Vallavan.FileSystem.FilePath.New(folder), index, java, java, Serilog.Core.Logger.None), null);
        var paths = new (ICodeGraphService, CodeGraphDetail)[]
            { (ProceduralGraphServer.New(new ProceduralGraphServerOptions(index, Serilog.Core.Logger.None), null), CodeGraphDetail.Procedural), (standIn, CodeGraphDetail.Full) };
        var licensed = new McpLicenseProvider(FuncConvert.FromFunc<Unit, FSharpOption<string>>(_ => null), FuncConvert.FromFunc<PrismFeature, bool>(_ => true));
        var flows = new List<List<string>>();
        try
        {
            foreach (var (graph, detail) in paths)
            {
                await FSharpAsync.StartAsTask(graph.StartAsync(detail, new Progress<CodeGraphStartProgressInfo>()), null, null);
                var (workspace, graphProvider) = (new McpWorkspaceProvider(), new McpGraphServiceProvider());
                var codeGraph = new McpCodeGraphProvider(graphProvider);
                McpStartupReadiness.codeGraphReady(workspace, graphProvider, codeGraph, index, graph);
                await using var app = await McpHost.startHttpServerAsync(workspace, graphProvider, "http://127.0.0.1:0", codeGraph, licensed, McpUpdateCheckSource.NotChecked, Serilog.Log.Logger);
                await using var client = await McpClient.CreateAsync(new HttpClientTransport(new HttpClientTransportOptions { Endpoint = new Uri(app.Urls.First()) }));
                async Task<IEnumerable<string>> Flows(string start, string direction, int maxDepth = int.MaxValue)
                {
                    var result = await client.CallToolAsync("find_flows", new Dictionary<string, object?> { ["request"] = new { prismPathUri = "prism:" + start, direction, maxDepth } });
                    var turtle = JsonNode.Parse(result.StructuredContent.ToString())!["result"]!["data"]!["turtleData"]!.GetValue<string>();
                    // Each node as its container's name and its own (Beehive/Modify), each flow as "source -> target".
                    string name(string id) => Regex.Match(turtle, $"aln:{id} :name \"([^\"]*)\"").Groups[1].Value;
                    string node(string id) => name(Regex.Match(turtle, $@"aln:(\d+) :contains aln:{id} ").Groups[1].Value) + "/" + name(id);
                    return Regex.Matches(turtle, @"aln:(\d+) :proceduralFlow aln:(\d+) ").Select(m => node(m.Groups[1].Value) + " -> " + node(m.Groups[2].Value))
                        .Concat(Regex.Matches(turtle, @"aln:(\d+) tool:unexplored true").Select(m => "unexplored " + node(m.Groups[1].Value)));
                }
                var found = new SortedSet<string>();
                foreach (var start in new[] { "page/Beehive%20Card/control/HullBox/trigger/OnValidate", "page/Beehive%20Card/action/PrintNow/trigger/OnAction",
                    "pageextension/Beehive%20Card%20Ext/action/PressNow/trigger/OnAction", "pageextension/Beehive%20Card%20Ext/modify/PrintNow/trigger/OnAfterAction",
                    "report/Hive%20Report/dataitem/Header/trigger/OnAfterGetRecord",
                    "reportextension/Hive%20Report%20Ext/dataitem/Cell/trigger/OnAfterGetRecord", "codeunit/Comb/procedure/Export" })
                    found.UnionWith(await Flows(start, "out"));
                found.UnionWith(await Flows("page/Beehive%20Card/action/PrintNow/trigger/OnAction", "out", 1));
                // The flows into each overload of Keeper's Note.
                foreach (var overload in new[] { "1", "2", "3" })
                    found.UnionWith((await Flows("codeunit/Keeper/procedure/Note/overload/" + overload, "in")).Select(f => "Note " + overload + ": " + f));
                foreach (var start in new[] { "page/Hive%20Board/action/Redo/trigger/OnAction", "report/Brood%20Report/dataitem/Brood/trigger/OnAfterGetRecord" }) found.UnionWith(await Flows(start, "out"));
                foreach (var subscriber in new[] { "OnCellOpened", "OnCellCapped" }) found.UnionWith(await Flows("codeunit/Cell%20Watch/procedure/" + subscriber, "in"));
                found.UnionWith(await Flows("codeunit/Order%20Desk/procedure/Dispatch", "out"));
                foreach (var start in new[] { "pageextension/Wax%20Card%20Ext/action/MeltNow/trigger/OnAction", "codeunit/Wax%20Works/procedure/Heat" }) found.UnionWith(await Flows(start, "out"));
                foreach (var start in new[] { "report/Comb%20Sheet/requestpage/requestpage/area/Content/control/Opts/control/FillBox/trigger/OnValidate", "report/Comb%20Sheet/requestpage/requestpage/trigger/OnOpenPage",
                    "reportextension/Comb%20Sheet%20Ext/requestpage/requestpage/addafter/FillBox/control/DrainBox/trigger/OnValidate", "xmlport/Comb%20Port/requestpage/requestpage/trigger/OnOpenPage" }) found.UnionWith(await Flows(start, "out"));
                found.UnionWith((await Flows("page/Swarm%20Card/procedure/Note/overload/2", "in")).Select(f => "Swarm Note 2: " + f).Concat(await Flows("xmlport/Swarm%20Port/trigger/OnPreXmlPort", "out"))
                    .Concat(await Flows("page/Swarm%20Card/procedure/Buzz", "out")));
                foreach (var start in new[] { "codeunit/Smoker/procedure/Puff", "codeunit/Smoker/procedure/Quiet" }) found.UnionWith(await Flows(start, "out"));
                flows.Add(found.ToList());
            }
            Assert.Empty(new[] { "HullBox/OnValidate -> Beehive/Hull Code", "Beehive/Hull Code -> Hull Code/OnValidate", "Hull Code/OnValidate -> Beehive/Knot",
                "Hull Code/OnValidate -> Keeper/Knot", "Beehive Ext/OnAfterInsert -> Beehive/Modify", "Beehive/OnAfterModifyEvent -> Keeper/OnHiveModified",
                "PrintNow/OnAction -> Header/OnAfterGetRecord", "Header/OnAfterGetRecord -> Keeper/Knot", "Keeper/Knot -> Stamper/OnRun", "Stamper/OnRun -> Beehive/Modify",
                "Keeper/Knot -> IStamp/Stamp", "IStamp/Stamp -> Hive Stamp/Stamp", "Hive Stamp/Stamp -> Beehive/Rename",
                "PressNow/OnAction -> Beehive Card Ext/Press", "PrintNow/OnAfterAction -> Beehive Card Ext/Press", "Beehive Card Ext/Press -> Beehive/Modify",
                "PrintNow/OnAction -> Cell/OnAfterGetRecord", "Cell/OnAfterGetRecord -> Comb/Fill", "PrintNow/OnAction -> Header/OnBeforePreDataItem", "Header/OnBeforePreDataItem -> Comb/Seal",
                "Comb/Export -> HullNo/OnBeforePassField", "HullNo/OnBeforePassField -> Comb/Drain",
                "unexplored Header/OnAfterGetRecord", "unexplored Cell/OnAfterGetRecord", "unexplored Header/OnBeforePreDataItem" }.Except(flows[0]));
            // A Text[20] local, the table's field, Rec's field, a text literal and a codeunit's Text procedure called without parentheses take Note(Line: Text), Note; takes Note().
            Assert.Equal(["Note 2: Beehive/Jot -> Keeper/Note", "Note 2: Keeper/Drone -> Keeper/Note", "Note 2: Keeper/Hum -> Keeper/Note", "Note 2: Keeper/Scrawl -> Keeper/Note", "Note 3: Keeper/Tidy -> Keeper/Note"], flows[0].Where(f => f.StartsWith("Note ")));
            // A part's page's Refresh, a call's result's Stamp and a data item's Modify(true), not the calling page's same-named procedures.
            Assert.Equal(["Brood/OnAfterGetRecord -> Beehive/Modify", "Redo/OnAction -> Frame Part/Refresh", "Redo/OnAction -> Hive Board/Get", "Redo/OnAction -> Hive Stamp/Stamp"],
                flows[0].Where(f => f.StartsWith("Redo/") || f.StartsWith("Brood/")));
            // A page's OnOpenPage (run by Show) and its action (run by the user) raise its OnOpenPageEvent and OnAfterActionEvent for their subscribers.
            Assert.Equal(["CapCell/CapCell -> Cell Card/CapCell", "Cell Card/CapCell -> Cell Card/OnAfterActionEvent", "Cell Card/OnAfterActionEvent -> Cell Watch/OnCellCapped",
                "Cell Card/OnOpenPage -> Cell Card/OnOpenPageEvent", "Cell Card/OnOpenPageEvent -> Cell Watch/OnCellOpened", "Cell Watch/Show -> Cell Card/OnOpenPage"], flows[0].Where(f => f.Contains("Cell Card/")));
            // A codeunit variable's Run(Hive), a report variable's RunModal() and Xmlport.Import run their objects' triggers.
            Assert.Equal(["Order Desk/Dispatch -> Hive Release/OnRun", "Order Desk/Dispatch -> PartRoot/OnAfterAssignVariable", "Order Desk/Dispatch -> Sheet/OnAfterGetRecord"],
                flows[0].Where(f => f.StartsWith("Order Desk/")));
            // The table extension's Melt on a record, the base page's Mold and its result's Pour from the page extension, this.Pour(): the object's own.
            Assert.Equal(["MeltNow/OnAction -> Wax Card/Mold", "MeltNow/OnAction -> Wax Ext/Melt", "MeltNow/OnAction -> Wax Works/Pour", "Wax Works/Heat -> Wax Ext/Melt",
                "Wax Works/Heat -> Wax Works/Pour"], flows[0].Where(f => f.StartsWith("MeltNow/") || f.StartsWith("Wax Works/")));
            // The request page's control trigger and OnOpenPage (under the request page's node), the report extension's added control's trigger, the xmlport's OnOpenPage: what they call.
            Assert.Equal(["DrainBox/OnValidate -> Comb/Drain", "FillBox/OnValidate -> Comb/Fill", "requestpage/OnOpenPage -> Comb/Export", "requestpage/OnOpenPage -> Comb/Seal"],
                flows[0].Where(f => f.StartsWith("FillBox/") || f.StartsWith("requestpage/") || f.StartsWith("DrainBox/")));
            // Note(Title()) takes the Text overload by Rec's table's Title and calls that Title, as name resolution does; CurrXMLport is the xmlport itself.
            Assert.Equal(["Swarm Card/Buzz -> Swarm Card/Note", "Swarm Card/Buzz -> Swarm/Title", "Swarm Note 2: Swarm Card/Buzz -> Swarm Card/Note", "Swarm Port/OnPreXmlPort -> Swarm Port/Fly"],
                flows[0].Where(f => f.StartsWith("Swarm ")));
            // Engine.Run(Hive) calls Smoke Engine's Run; Report.Run runs the request page's OnOpenPage, Report.SaveAs the report's trigger only.
            Assert.Equal(["Smoker/Puff -> requestpage/OnOpenPage", "Smoker/Puff -> Smoke Engine/Run", "Smoker/Puff -> Smoke Sheet/OnPreReport", "Smoker/Quiet -> Smoke Sheet/OnPreReport"],
                flows[0].Where(f => f.StartsWith("Smoker/")));
            Assert.Equal(flows[0], flows[1]);
        }
        finally
        {
            foreach (var (graph, _) in paths) await graph.DisposeAsync();
            var data = GraphServerEnv.resolveServiceDataPath(standIn.Id);
            if (Directory.Exists(data)) Directory.Delete(data, recursive: true);
        }
    }
}
