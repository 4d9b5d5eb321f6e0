using System.Text.RegularExpressions;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Client;
using Vallavan.Graph;
using Vallavan.License;
using Vallavan.Services.Dump.Canonical;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Tests.Mcp;

/// Licensed tools over HTTP below the licence check, the code graph ready, on a table whose field
/// has an OnValidate trigger, a table extension whose field modification and a page extension whose
/// control change have an OnAfterValidate (and whose action change an OnAfterAction, whose added
/// action an OnAction), a page whose action's OnAction and a report data item's OnAfterGetRecord,
/// all calling a codeunit:
/// a required argument left out is refused, an optional enum takes null, the declaration paths
/// find_references gives for the triggers resolve in get_source_code, as do the paths
/// location_to_prism_path gives in the data item's and the added action's trigger and on a query's
/// data item and column and find_symbols for a query column, a field's reference in a key lists the key with its line, a table's in a permission
/// set the entry's line, and a table's runtime dispatch path answers; find_references on a page's
/// controls lists an extension's addafter and modify of them, on a page and a table the code naming them; an xmlport
/// table element gives its own path, and an enum's Ordinals() in a procedure, an extends and a CalcFormula's where field have their own lines. A request page
/// control's trigger, the request page's own trigger and a trigger added after a control of a page the workspace lacks
/// answer at the paths location_to_prism_path gives.
public sealed class McpPathTests : IDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory("mcp-paths-").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    [Fact]
    public async Task Required_arguments_null_enums_trigger_paths_and_runtime_paths()
    {
        File.WriteAllText(Path.Join(folder, "app.json"),
            """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
        File.WriteAllText(Path.Join(folder, "Entry.al"), """
            table 50100 Entry
            {
                fields { field(1; Name; Text[50]) { trigger OnValidate() var W: Codeunit Worker; begin W.DoWork(); end; } }
                keys { key(ByName; Name) { } }
            }
            report 50100 EntryReport
            {
                dataset { dataitem(EntryItem; Entry) { trigger OnAfterGetRecord() var R: Codeunit Worker; begin R.DoWork(); end; } }
            }
            query 50100 EntryQuery
            {
                elements { dataitem(EntryQ; Entry) { column(QName; Name) { } } }
            }
            codeunit 50100 Worker
            {
                procedure DoWork() var E: Record Entry; begin if E.Get('1') then; end;
            }
            page 50100 EntryCard
            {
                SourceTable = Entry;
                layout { area(Content) { field(NameBox; Rec.Name) { } } }
                actions { area(Processing) { action(Run) { trigger OnAction() var W: Codeunit Worker; begin W.DoWork(); end; } } }
            }
            tableextension 50100 EntryExt extends Entry
            {
                fields { modify(Name) { trigger OnAfterValidate() var W: Codeunit Worker; begin W.DoWork(); end; } }
            }
            pageextension 50100 EntryCardExt extends EntryCard
            {
                layout { modify(NameBox) { trigger OnAfterValidate() var W: Codeunit Worker; begin W.DoWork(); end; } }
                actions
                {
                    modify(Run) { trigger OnAfterAction() var W: Codeunit Worker; begin W.DoWork(); end; }
                    addlast(Processing) { action(PressNow) { trigger OnAction() var P: Codeunit Worker; begin P.DoWork(); end; } }
                }
            }
            permissionset 50100 EntryAccess { Permissions = tabledata Entry = RIMD; }
            """);
        // A field trigger in a group, a nested data item's trigger, a local variable, a report extension's modify trigger, an xmlport element's trigger.
        File.WriteAllText(Path.Join(folder, "Marks.al"), """
            codeunit 50101 Helper { procedure Mark(N: Integer) var Seen: Integer; begin Seen := N; end; }
            page 50101 EntryList
            {
                SourceTable = Entry;
                layout { area(Content) { group(Main) { field(KeyBox; Rec.Name) { trigger OnValidate() var H: Codeunit Helper; begin H.Mark(1); end; } } } }
            }
            report 50101 EntryTree
            {
                dataset { dataitem(Outer; Entry) { dataitem(Inner; Entry) { trigger OnAfterGetRecord() var H: Codeunit Helper; begin H.Mark(2); end; } } }
            }
            reportextension 50100 EntryTreeExt extends EntryTree
            {
                dataset { modify(Outer) { trigger OnAfterAfterGetRecord() var H: Codeunit Helper; begin H.Mark(3); end; } }
            }
            xmlport 50100 EntryPort
            {
                schema { textelement(Root) { tableelement(Row; Entry) { textelement(Note) { trigger OnBeforePassVariable() var H: Codeunit Helper; begin H.Mark(4); end; } } } }
            }
            """);
        // A page extension's control changes (addafter(RegBox), modify(RateBox)); a page and a table named in code (Page::VisitCard, Database::Visit).
        File.WriteAllText(Path.Join(folder, "Visits.al"), """
            table 50110 Visit { fields { field(1; Reg; Code[10]) { } field(2; Rate; Decimal) { } } }
            page 50110 VisitCard
            {
                SourceTable = Visit;
                layout { area(Content) { field(RegBox; Rec.Reg) { } field(RateBox; Rec.Rate) { } } }
            }
            pageextension 50110 VisitCardExt extends VisitCard
            {
                layout { addafter(RegBox) { field(RegAgain; Rec.Reg) { } } modify(RateBox) { Visible = false; } }
            }
            codeunit 50110 VisitRunner { procedure RunAll() begin Page.Run(Page::VisitCard); if Database::Visit = 0 then; end; }
            page 50111 VisitList { PageType = List; SourceTable = Visit; views { view(Free) { Filters = where(Rate = const(0)); } } }
            pageextension 50111 VisitListExt extends VisitList { views { addlast { view(Paid) { Filters = where(Reg = const('A')); } } } }
            """);
        // Lines of usages: an enum's Ordinals() in a procedure (placed by its offset), a field in a CalcFormula's where.
        File.WriteAllText(Path.Join(folder, "Lines.al"), """
            enum 50102 Shade { value(0; Dim) { } }
            codeunit 50102 Painter
            {
                procedure Paint() var N: Integer;
                begin
                    N := Shade.Ordinals().Count();
                end;
            }
            table 50102 Tally
            {
                fields
                {
                    field(1; Name; Text[50]) { }
                    field(2; Hits; Integer)
                    {
                        FieldClass = FlowField;
                        CalcFormula = count(Entry where(Name = field(Name)));
                    }
                }
            }
            """);
        // An interface's implementer; a report's layout (the index keeps no layouts); a table's field group.
        File.WriteAllText(Path.Join(folder, "Kinds.al"), """
            interface Stamp { procedure Press(); }
            codeunit 50120 RubberStamp implements Stamp { procedure Press() begin end; }
            report 50120 StampSheet { rendering { layout(SheetLayout) { Type = RDLC; LayoutFile = 'Sheet.rdl'; } } }
            table 50121 StampPad { fields { field(1; Ink; Text[20]) { } } fieldgroups { fieldgroup(DropDown; Ink) { } } }
            """);
        // A request page control's trigger and the request page's own; a page extension adding after a control of a page the workspace lacks.
        File.WriteAllText(Path.Join(folder, "Sheets.al"), """
            report 50102 EntrySheet
            {
                requestpage
                {
                    layout { area(Content) { field(ShowBox; Show) { trigger OnValidate() var H: Codeunit Helper; begin H.Mark(5); end; } } }
                    trigger OnOpenPage() var H: Codeunit Helper; begin H.Mark(7); end;
                }
                var Show: Boolean;
            }
            pageextension 50102 MissingCardExt extends "Missing Card"
            {
                layout { addafter(Name) { field(Nick; Rec.Name) { trigger OnValidate() var H: Codeunit Helper; begin H.Mark(6); end; } } }
            }
            """);
        // A field written through Rec. and by Validate, and read; it and a local variable cleared.
        File.WriteAllText(Path.Join(folder, "Pupils.al"), """
            table 50164 Pupil
            {
                fields { field(1; Alias; Text[50]) { } }
                procedure Rename(NewAlias: Text[50])
                var Nick: Text[50];
                begin
                    Rec.Alias := NewAlias;
                    Validate(Alias, NewAlias);
                    Message(Alias);
                    Clear(Rec.Alias);
                    Clear(Nick);
                end;
            }
            """);
        // A TableRelation to a table and to a table's field: in the usages dump, each once on the relation's line.
        File.WriteAllText(Path.Join(folder, "Relations.al"), """
            table 50103 Bed
            {
                fields
                {
                    field(1; "Entry Name"; Text[50])
                    {
                        TableRelation = Entry.Name;
                    }
                    field(2; Other; Text[50])
                    {
                        TableRelation = Entry;
                    }
                }
            }
            """);
        // A data item's RequestFilterFields, DataItemTableView and CalcFields: in the usages dump, each on its property's line.
        File.WriteAllText(Path.Join(folder, "Filters.al"), """
            report 50104 EntryFilter
            {
                dataset
                {
                    dataitem(Filtered; Entry)
                    {
                        RequestFilterFields = Name;
                        DataItemTableView = sorting(Name);
                        CalcFields = Name;
                    }
                }
            }
            """);
        var index = await Vallavan.Tests.Semantics.FindUsagesTests.LoadAsync(folder);
        var graph = ProceduralGraphServer.New(new ProceduralGraphServerOptions(index, Serilog.Core.Logger.None), null);
        await FSharpAsync.StartAsTask(graph.StartAsync(CodeGraphDetail.Procedural, new Progress<CodeGraphStartProgressInfo>()), null, null);
        var (workspace, graphProvider) = (new McpWorkspaceProvider(), new McpGraphServiceProvider());
        var codeGraph = new McpCodeGraphProvider(graphProvider);
        McpStartupReadiness.codeGraphReady(workspace, graphProvider, codeGraph, index, graph);
        var licensed = new McpLicenseProvider(FuncConvert.FromFunc<Unit, FSharpOption<string>>(_ => null), FuncConvert.FromFunc<PrismFeature, bool>(_ => true));
        try
        {
            await using var app = await McpHost.startHttpServerAsync(workspace, graphProvider, "http://127.0.0.1:0", codeGraph, licensed, McpUpdateCheckSource.NotChecked, Serilog.Log.Logger);
            await using var client = await McpClient.CreateAsync(new HttpClientTransport(new HttpClientTransportOptions { Endpoint = new Uri(app.Urls.First()) }));
            async Task<(bool Failed, string Answer)> call(string tool, object request)
            {
                var result = await client.CallToolAsync(tool, new Dictionary<string, object?> { ["request"] = request });
                return (result.IsError ?? false, result.StructuredContent.ToString());
            }

            var (refused, why) = await call("find_references", new { });
            Assert.True(refused);
            Assert.Contains("invalid_request", why);
            var nullFormat = await call("find_flows", new { prismPathUri = "prism:codeunit/Worker/procedure/DoWork", direction = "out", format = (string?)null });
            Assert.False(nullFormat.Failed, nullFormat.Answer);

            var (_, references) = await call("find_references", new { prismPathUri = "prism:codeunit/Worker/procedure/DoWork" });
            var triggers = Regex.Matches(references, "\"(prism:[^\"]+/trigger/[^\"]+)\"").Select(m => m.Groups[1].Value).Order().ToList();
            Assert.Equal(["prism:page/EntryCard/action/Run/trigger/OnAction", "prism:pageextension/EntryCardExt/action/PressNow/trigger/OnAction",
                "prism:pageextension/EntryCardExt/modify/NameBox/trigger/OnAfterValidate", "prism:pageextension/EntryCardExt/modify/Run/trigger/OnAfterAction",
                "prism:report/EntryReport/dataitem/EntryItem/trigger/OnAfterGetRecord", "prism:table/Entry/field/Name/trigger/OnValidate",
                "prism:tableextension/EntryExt/modify/Name/trigger/OnAfterValidate"], triggers);
            string text = File.ReadAllText(Path.Join(folder, "Entry.al"));
            var (_, located) = await call("location_to_prism_path", new { file = Path.Join(folder, "Entry.al"), position = text.IndexOf("R.DoWork"), positionKind = "absolute" });
            var (_, locatedAdded) = await call("location_to_prism_path", new { file = Path.Join(folder, "Entry.al"), position = text.IndexOf("P.DoWork"), positionKind = "absolute" });
            var (_, symbols) = await call("find_symbols", new { queryRegex = "^QName$" });
            var (_, locatedItem) = await call("location_to_prism_path", new { file = Path.Join(folder, "Entry.al"), position = text.IndexOf("EntryQ;"), positionKind = "absolute" });
            var (_, locatedColumn) = await call("location_to_prism_path", new { file = Path.Join(folder, "Entry.al"), position = text.IndexOf("QName;"), positionKind = "absolute" });
            var given = new[] { located, locatedAdded, symbols, locatedItem, locatedColumn }.Select(answer => Regex.Match(answer, "\"(prism:[^\"]+)\"").Groups[1].Value).ToList();
            Assert.Equal(["prism:report/EntryReport/dataitem/EntryItem/trigger/OnAfterGetRecord",
                "prism:pageextension/EntryCardExt/addlast/Processing/action/PressNow/trigger/OnAction", "prism:query/EntryQuery/column/QName", "prism:query/EntryQuery/dataitem/EntryQ",
                "prism:query/EntryQuery/dataitem/EntryQ/column/QName"], given);
            foreach (var (path, expected) in triggers.Concat(given).Zip(Enumerable.Repeat(".DoWork();", triggers.Count + 2).Append("column(QName; Name)").Append("dataitem(EntryQ; Entry)").Append("column(QName; Name)")))
            {
                var (failed, source) = await call("get_source_code", new { prismPathUri = path });
                Assert.False(failed, source);
                Assert.Contains(expected, source);
            }
            string marks = File.ReadAllText(Path.Join(folder, "Marks.al"));
            string[] at = ["H.Mark(1)", "H.Mark(2)", "Seen: Integer", "H.Mark(3)", "H.Mark(4)"];
            var marked = new List<string>();
            foreach (var request in at.Select(s => (object)new { file = Path.Join(folder, "Marks.al"), position = marks.IndexOf(s), positionKind = "absolute" }))
                marked.Add(Regex.Match((await call("location_to_prism_path", request)).Answer, "\"(prism:[^\"]+)\"").Groups[1].Value);
            foreach (var trigger in new[] { "^OnAfterAfterGetRecord$", "^OnBeforePassVariable$" })
                marked.Add(Regex.Match((await call("find_symbols", new { queryRegex = trigger })).Answer, "\"(prism:[^\"]+)\"").Groups[1].Value);
            Assert.Equal(["prism:page/EntryList/area/Content/control/Main/control/KeyBox/trigger/OnValidate",
                "prism:report/EntryTree/dataitem/Outer/dataitem/Inner/trigger/OnAfterGetRecord", "prism:codeunit/Helper/procedure/Mark/variable/Seen",
                "prism:reportextension/EntryTreeExt/modify/Outer/trigger/OnAfterAfterGetRecord", "prism:xmlport/EntryPort/textelement/Root/tableelement/Row/textelement/Note/trigger/OnBeforePassVariable",
                "prism:reportextension/EntryTreeExt/modify/Outer/trigger/OnAfterAfterGetRecord", "prism:xmlport/EntryPort/textelement/Note/trigger/OnBeforePassVariable"], marked);
            foreach (var (path, expected) in marked.Zip(at.Append("H.Mark(3)").Append("H.Mark(4)")))
            {
                var (failed, source) = await call("get_source_code", new { prismPathUri = path });
                Assert.False(failed, source);
                Assert.Contains(expected, source);
            }
            var (markFailed, markReferences) = await call("find_references", new { prismPathUri = "prism:codeunit/Helper/procedure/Mark" });
            Assert.False(markFailed, markReferences);
            Assert.Contains("\"prism:reportextension/EntryTreeExt/modify/Outer/trigger/OnAfterAfterGetRecord\"", markReferences);
            var (nowhere, nowhereAnswer) = await call("get_source_code", new { prismPathUri = "prism:codeunit/Worker/addlast/Nowhere/procedure/DoWork" });
            Assert.True(nowhere);
            Assert.Contains("not found", nowhereAnswer);
            string sheets = File.ReadAllText(Path.Join(folder, "Sheets.al"));
            foreach (var (mark, expected) in new[] { ("H.Mark(5)", "prism:report/EntrySheet/requestpage/requestpage/area/Content/control/ShowBox/trigger/OnValidate"),
                ("H.Mark(7)", "prism:report/EntrySheet/requestpage/requestpage/trigger/OnOpenPage"), ("H.Mark(6)", "prism:pageextension/MissingCardExt/addafter/Name/control/Nick/trigger/OnValidate") })
            {
                var sheetPath = Regex.Match((await call("location_to_prism_path", new { file = Path.Join(folder, "Sheets.al"), position = sheets.IndexOf(mark), positionKind = "absolute" })).Answer, "\"(prism:[^\"]+)\"").Groups[1].Value;
                Assert.Equal(expected, sheetPath);
                var (failed, source) = await call("get_source_code", new { prismPathUri = sheetPath });
                Assert.False(failed, source);
                Assert.Contains(mark, source);
            }

            var (_, fieldReferences) = await call("find_references", new { prismPathUri = "prism:table/Entry/field/Name" });
            Assert.Contains("""{"name":"ByName","prismPathUri":"prism:table/Entry/key/ByName","results":[{"lineNo":3,"lineText":"keys { key(ByName; Name) { } }"}]}""", fieldReferences);
            var (_, tableReferences) = await call("find_references", new { prismPathUri = "prism:table/Entry" });
            Assert.Contains("""{"name":"EntryAccess","results":[{"lineNo":36,"lineText":"permissionset 50100 EntryAccess { Permissions = tabledata Entry = RIMD; }"}]}""", tableReferences);

            var (noFlows, flows) = await call("find_flows", new { prismPathUri = "prism:table/Entry/runtime/ReadDispatch", direction = "in" });
            Assert.False(noFlows, flows);
            Assert.Contains("DoWork", flows);
            // The relation of an extension and of an implementer; a report layout's lines give the report's path.
            Assert.Contains("\"prismPathUri\":\"prism:tableextension/EntryExt\",\"isResult\":true,\"objectRelation\":\"Extends\"", tableReferences);
            Assert.Contains("\"prismPathUri\":\"prism:codeunit/RubberStamp\",\"isResult\":true,\"objectRelation\":\"Implements\"", (await call("find_references", new { prismPathUri = "prism:interface/Stamp" })).Answer);
            string kinds = File.ReadAllText(Path.Join(folder, "Kinds.al"));
            foreach (var line in new[] { "SheetLayout)", "LayoutFile" })
            {
                var layoutPath = Regex.Match((await call("location_to_prism_path", new { file = Path.Join(folder, "Kinds.al"), position = kinds.IndexOf(line), positionKind = "absolute" })).Answer, "\"(prism:[^\"]+)\"").Groups[1].Value;
                Assert.Equal("prism:report/StampSheet", layoutPath);
                Assert.False((await call("get_source_code", new { prismPathUri = layoutPath })).Failed);
            }
            // A field group's line and its symbol give the table's path, as the index keeps no field group declaration.
            var groupPaths = new[] { (await call("location_to_prism_path", new { file = Path.Join(folder, "Kinds.al"), position = kinds.IndexOf("DropDown;"), positionKind = "absolute" })).Answer,
                (await call("find_symbols", new { queryRegex = "^DropDown$" })).Answer }.Select(answer => Regex.Match(answer, "\"(prism:[^\"]+)\"").Groups[1].Value).ToList();
            Assert.Equal(["prism:table/StampPad", "prism:table/StampPad"], groupPaths);
            foreach (var groupPath in groupPaths)
                Assert.Contains("fieldgroup(DropDown; Ink)", (await call("get_source_code", new { prismPathUri = groupPath })).Answer);

            // The control changes are references of the base page's controls; the page and the table named in code, of the objects.
            var (_, regBox) = await call("find_references", new { prismPathUri = "prism:page/VisitCard/area/Content/control/RegBox" });
            Assert.Contains("\"lineText\":\"layout { addafter(RegBox) { field(RegAgain; Rec.Reg) { } } modify(RateBox) { Visible = false; } }\"", regBox);
            var (_, rateBox) = await call("find_references", new { prismPathUri = "prism:page/VisitCard/area/Content/control/RateBox" });
            Assert.Contains("\"prism:pageextension/VisitCardExt/modify/RateBox\"", rateBox);
            foreach (var named in new[] { "prism:page/VisitCard", "prism:table/Visit" })
                Assert.Contains("\"prism:codeunit/VisitRunner/procedure/RunAll\"", (await call("find_references", new { prismPathUri = named })).Answer);
            // A lineTextRegex the extends line matches too keeps only the code line naming the page (placed by its offset).
            var (_, runLines) = await call("find_references", new { prismPathUri = "prism:page/VisitCard", lineTextRegex = "VisitCard" });
            Assert.Contains("\"totalCount\":1,", runLines);
            Assert.Contains("{\"lineNo\":10,\"lineText\":\"codeunit 50110 VisitRunner { procedure RunAll() begin Page.Run(Page::VisitCard); if Database::Visit = 0 then; end; }\"}", runLines);
            // A field a page view filters on: the view is listed at its path, which get_source_code answers.
            var (viewFailed, viewReferences) = await call("find_references", new { prismPathUri = "prism:table/Visit/field/Rate" });
            Assert.False(viewFailed, viewReferences);
            var viewPath = Regex.Match(viewReferences, "\"(prism:[^\"]+/view/[^\"]+)\"").Groups[1].Value;
            Assert.Equal("prism:page/VisitList/view/Free", viewPath);
            Assert.Contains("Filters = where(Rate = const(0));", (await call("get_source_code", new { prismPathUri = viewPath })).Answer);
            // A view's Filters line gives the view's property path, an anchorless addlast's view the extension's view path; get_source_code answers both with the view.
            string visits = File.ReadAllText(Path.Join(folder, "Visits.al"));
            foreach (var (line, expected, source) in new[] { ("Filters = where(Rate", "prism:page/VisitList/view/Free/property/Filters", "view(Free)"),
                ("Paid)", "prism:pageextension/VisitListExt/view/Paid", "view(Paid)"), ("Filters = where(Reg", "prism:pageextension/VisitListExt/view/Paid/property/Filters", "view(Paid)") })
            {
                var viewLine = Regex.Match((await call("location_to_prism_path", new { file = Path.Join(folder, "Visits.al"), position = visits.IndexOf(line), positionKind = "absolute" })).Answer, "\"(prism:[^\"]+)\"").Groups[1].Value;
                Assert.Equal(expected, viewLine);
                Assert.Contains(source, (await call("get_source_code", new { prismPathUri = viewLine })).Answer);
            }
            // An xmlport table element's own path; the line of an offset-placed usage (find_references), of an
            // extension's extends and of a CalcFormula's where field (the usages dump).
            var (_, rowPath) = await call("location_to_prism_path", new { file = Path.Join(folder, "Marks.al"), position = marks.IndexOf("Row; Entry"), positionKind = "absolute" });
            Assert.Contains("\"prism:xmlport/EntryPort/textelement/Root/tableelement/Row\"", rowPath);
            var (_, shadeReferences) = await call("find_references", new { prismPathUri = "prism:enum/Shade" });
            Assert.Contains("""{"lineNo":5,"lineText":"N := Shade.Ordinals().Count();"}""", shadeReferences);
            // Only the writes with assignmentTargetOnly: through Rec. and by Validate; Clear only with includeClearRecord.
            var (_, writes) = await call("find_references", new { prismPathUri = "prism:table/Pupil/field/Alias", assignmentTargetOnly = true });
            Assert.Equal(["Rec.Alias := NewAlias;", "Validate(Alias, NewAlias);"], Regex.Matches(writes, "\"lineText\":\"([^\"]+)\"").Select(m => m.Groups[1].Value));
            // With includeClearRecord, Clear of the field and of a local variable too.
            foreach (var (cleared, expected) in new[] { ("prism:table/Pupil/field/Alias", new[] { "Rec.Alias := NewAlias;", "Validate(Alias, NewAlias);", "Clear(Rec.Alias);" }),
                ("prism:table/Pupil/procedure/Rename/variable/Nick", new[] { "Clear(Nick);" }) })
                Assert.Equal(expected, Regex.Matches((await call("find_references", new { prismPathUri = cleared, assignmentTargetOnly = true, includeClearRecord = true })).Answer,
                    "\"lineText\":\"([^\"]+)\"").Select(m => m.Groups[1].Value));
            string dump = Path.Join(folder, ".dump");
            await FSharpAsync.StartAsTask(Runner.runAsync(index, FSharpOption<ICodeGraphService>.None,
                new Runner.DumpRequest(dump, Runner.DumpScope.Usages, Runner.InsightsScope.All, ["prism:table/Entry", "prism:table/Entry/field/Name"])), null, null);
            string[] usages = File.ReadAllLines(Path.Join(dump, "usages", "usages.ndjson"));
            Assert.Contains(usages, u => u.EndsWith("\"lineText\":\"tableextension 50100 EntryExt extends Entry\"}"));
            Assert.Contains(usages, u => u.Contains("prism:table/Entry/field/Name") && u.EndsWith("\"lineText\":\"CalcFormula = count(Entry where(Name = field(Name)));\"}"));
            var bed = usages.Where(u => u.Contains("\"objectName\":\"Bed\"")).Select(u => Regex.Replace(u, "^{\"targetPath\":\"([^\"]+)\".*\"lineText\":\"(.*)\"}$", "$1 $2"));
            Assert.Equal(["prism:table/Entry TableRelation = Entry.Name;", "prism:table/Entry TableRelation = Entry;", "prism:table/Entry/field/Name TableRelation = Entry.Name;"], bed.Order(StringComparer.Ordinal));
            var filtered = usages.Where(u => u.Contains("\"objectName\":\"EntryFilter\"")).Select(u => Regex.Replace(u, "^{\"targetPath\":\"([^\"]+)\".*\"lineNo\":(\\d+).*\"lineText\":\"(.*)\"}$", "$1 $2 $3"));
            Assert.Equal(["prism:table/Entry 4 dataitem(Filtered; Entry)", "prism:table/Entry/field/Name 6 RequestFilterFields = Name;",
                "prism:table/Entry/field/Name 7 DataItemTableView = sorting(Name);", "prism:table/Entry/field/Name 8 CalcFields = Name;"], filtered);
        }
        finally
        {
            await graph.DisposeAsync();
        }
    }
}
