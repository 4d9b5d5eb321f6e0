/*
 * End-to-end tests for the `report` command. Each test builds a small workspace of one app in a
 * fresh temp folder with Write, sometimes adding files or a second app. It runs
 * Report.generateReportAsync for one report kind through RunAsync or ReportAsync, then reads the
 * written file back and checks its header and rows. The file is read as plain lines, as
 * tab-separated records through CsvHelper, or as a workbook through ClosedXML. Each test deletes
 * its folders in a finally block, so a failed assertion leaves no temp folder behind. A few tests
 * also redirect stderr, move the Java executable aside, or call a report's save function directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog.Events;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Index.Symbol;
using Vallavan.Prism.Reporting;
using Vallavan.PrismCmd;
using Vallavan.Semantics;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Tests.Reporting;

/// <summary>
/// The reports as `report &lt;kind&gt;` runs them: 011's generateReportAsync (below the licence gate that
/// registers the subcommands) loads the workspace written to a temp folder and dispatches to the
/// kind's save function; each test reads the written file back.
/// </summary>
public class ReportTests
{
    /// <summary>Runs the report of the kind on the workspace into the file; the command's exit code.</summary>
    private static Task<int> RunAsync(ReportKind kind, string root, string output, bool sorted = false, bool strict = false) =>
        Report.generateReportAsync(new GenerateReportOptions(kind, root, output, null, LogEventLevel.Warning, strict, sorted), CancellationToken.None);

    private static async Task<string> ReportAsync(ReportKind kind, string root, string file, bool sorted = false)
    {
        string output = Path.Combine(root, file);
        // The report is written inside the workspace root, so the test's final Directory.Delete
        // removes it too. Checking for exit code 0 here makes a failed run fail at this point, not
        // later when the missing file is read.
        Assert.Equal(0, await RunAsync(kind, root, output, sorted));
        return output;
    }

    /// <summary>The records of a tab-separated file, read as CSV (quoted values may span lines).</summary>
    private static string[][] ReadTsv(string path)
    {
        // A tab delimiter with the invariant culture, parsed by CsvHelper rather than split on
        // tabs. A quoted value holding a tab or a line break stays one field. Later rows therefore
        // keep their column positions, which the tests index by number.
        using var parser = new CsvHelper.CsvParser(new StreamReader(path), new CsvHelper.Configuration.CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture) { Delimiter = "\t" });
        var records = new System.Collections.Generic.List<string[]>();
        // Read returns false after the last record. After a true result, Record holds the current
        // row's fields, so the null-forgiving operator only silences the nullable warning.
        while (parser.Read())
            records.Add(parser.Record!);
        return records.ToArray();
    }

    [Fact]
    public void UnlicensedTheReportCommandOffersNoKind()
    {
        // CliProgram runs the program as a command line. Without a licence, `report` registers no
        // subcommands: its help has no "Commands:" section, and a kind name is refused by the
        // argument parser with exit code 1.
        using var program = new Vallavan.Tests.Cli.CliProgram();
        var help = program.Start("report", "--help");
        Assert.Equal(0, help.Exit);
        Assert.DoesNotContain("Commands:", help.Out);
        var refused = program.Start("report", "solution-metrics", program.Home);
        Assert.Equal(1, refused.Exit);
        Assert.Contains("Unrecognized command or argument 'solution-metrics'", refused.Err);
    }

    [Fact]
    public async Task ATableExtensionIsWrittenAsAnExtendsUsageOfItsTable()
    {
        string root = Write();
        try
        {
            // The usage file is tab-separated even though it is named .csv. Both objects belong to
            // Hello, so the source and target module columns carry the same app id from Write's
            // app.json. The empty column between "Extends" and the target has no value for an
            // extension.
            string[] lines = File.ReadAllLines(await ReportAsync(ReportKind.CategorizedObjectUsages, root, "usages.csv"));
            Assert.StartsWith("SourceObjectModule\tSourceObjectType", lines[0]);
            Assert.Contains(
                "11111111-2222-3333-4444-555555555555\tTableExtension\t50101\tGreeting Ext\tExtends\t\t11111111-2222-3333-4444-555555555555\tTable\t50100\tGreeting",
                lines.Skip(1));
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task ObjectDependenciesCsvNamesSourceKindAndTarget()
    {
        string root = Write();
        // Adds a table whose field has a TableRelation to Greeting.Code, so the report gets a
        // TableRelationProperty dependency besides the extension's.
        File.WriteAllText(Path.Combine(root, "Relation.al"), "table 50108 Salutation { fields { field(1; Greeting; Code[20]) { TableRelation = Greeting.Code; } } }\n");
        try
        {
            // This report is comma-separated, unlike the others. The namespace columns are empty
            // because none of the objects declares a namespace.
            string[] lines = File.ReadAllLines(await ReportAsync(ReportKind.ObjectDependencies, root, "dependencies.csv"));
            Assert.Equal("SourceObjectType,SourceNamespace,SourceObjectName,DependencyKind,TargetObjectType,TargetNamespace,TargetObjectName", lines[0]);
            Assert.Contains("TableExtension,,Greeting Ext,Extension,Table,,Greeting", lines.Skip(1));
            Assert.Contains("Table,,Salutation,TableRelationProperty,Table,,Greeting", lines.Skip(1));
            // Caller's dependency on Greeter is matched only by its start and end, so any
            // dependency kind between them passes.
            Assert.Contains(lines.Skip(1), l => l.StartsWith("Codeunit,,Caller,") && l.EndsWith(",Codeunit,,Greeter"));
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task SolutionMetricsCountEachAppsObjectsByType()
    {
        string root = Write();
        try
        {
            // The Metrics sheet has one row per app and one column per object type present, plus
            // Total. Hello counts 3 codeunits (Greeter, Caller, Legacy), 1 table and 1 table
            // extension, giving 5. Broken.al does not parse and is not counted.
            using var workbook = new ClosedXML.Excel.XLWorkbook(await ReportAsync(ReportKind.SolutionMetrics, root, "metrics.xlsx"));
            var metrics = workbook.Worksheet("Metrics");
            string[] header = metrics.Row(1).CellsUsed().Select(c => c.GetString()).ToArray();
            Assert.Equal(new[] { "App", "Codeunit", "Table", "TableExtension", "Total" }, header);
            Assert.Equal(new[] { "Hello", "3", "1", "1", "5" }, metrics.Row(2).CellsUsed().Select(c => c.GetString()).ToArray());
            // The Objects sheet holds a header row plus one row per object: 1 + 5 = 6.
            Assert.Equal(6, workbook.Worksheet("Objects").LastRowUsed().RowNumber());
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task UnreferencedObjectsAreThoseNoOtherObjectPointsAt()
    {
        string root = Write();
        try
        {
            // Greeting is referenced by its extension and by Greeter's variable, Greeter and
            // Legacy by Caller's variables. That leaves Caller and Greeting Ext. The rows are
            // sorted before comparing because their order in the file is not part of the check.
            string[] lines = File.ReadAllLines(await ReportAsync(ReportKind.UnreferencedObjects, root, "unreferenced.csv"));
            Assert.Equal("ObjectModule\tObjectType\tObjectId\tObjectName", lines[0]);
            Assert.Equal(new[] { "Hello\tCodeunit\t50103\tCaller", "Hello\tTableExtension\t50101\tGreeting Ext" }, lines.Skip(1).Order().ToArray());
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task ParseErrorsNameTheFileThatDoesNotParse()
    {
        string root = Write();
        try
        {
            // The console's table of failed compilation units (on stderr) has the file's row.
            var table = new StringWriter();
            // The console's table goes to Console.Error, so it is captured in a StringWriter for
            // the run. The writer is restored in finally, so a failing report does not leave
            // stderr redirected for later code in the process.
            TextWriter stderr = Console.Error;
            Console.SetError(table);
            string[] lines;
            try
            {
                lines = File.ReadAllLines(await ReportAsync(ReportKind.ParseErrors, root, "parse-errors.txt"));
            }
            finally
            {
                Console.SetError(stderr);
            }
            Assert.Contains("| Broken.al ", table.ToString());
            // Broken.al is the only file with a parse error, so the total is 1 and a single
            // FilePath line names it.
            Assert.Equal("Total error count: 1", lines[0]);
            Assert.Contains("Module: Hello", lines);
            Assert.Single(lines, l => l.StartsWith("FilePath: ") && l.Contains("Broken.al"));

            // --strict refuses a workspace with a parse error: the compilation unit parse error exit.
            Assert.Equal(-20, await RunAsync(ReportKind.ParseErrors, root, Path.Combine(root, "strict.txt"), strict: true));
            // The strict run ends with -20 before anything is written, so strict.txt never
            // appears.
            Assert.False(File.Exists(Path.Combine(root, "strict.txt")));
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task NameResolutionCsvNamesWhatEachNameResolvesTo()
    {
        string root = Write();
        // Adds an enum and a page whose trigger uses the page's Rec, a part of the page itself,
        // Codeunit::Greeter and Mood::Happy. Each of these gives a name-resolution row.
        File.WriteAllText(Path.Combine(root, "Card.al"),
            "enum 50106 Mood { value(0; Happy) { } }\npage 50107 \"Greeting Card\" { SourceTable = Greeting; layout { area(Content) { part(Lines; \"Greeting Card\") { } } } trigger OnOpenPage() begin Rec.Init(); CurrPage.Lines.Update(false); Codeunit.Run(Codeunit::Greeter); Message(Format(Mood::Happy)); end; }\n");
        try
        {
            // The columns the test relies on are as follows. Index 3 is the name as written.
            // Indexes 5 to 9 are the target's module, object type, object name, declaration
            // reference kind and declaration name. Index 8 alone holds the reference kind, which
            // is ErrorReference when nothing is found. Index 11 is the type, and 13 and 14 are the
            // error kinds.
            string[][] lines = ReadTsv(await ReportAsync(ReportKind.NameResolution, root, "names.csv"));
            Assert.Equal(new[] { "SourceModule", "SourceObjectType", "SourceObjectName", "SourceId" }, lines[0][0..4]);
            string[][] rows = lines[1..];
            // Single also checks that Greeter.Greet's Missing is the only row for that name in the
            // workspace.
            string[] missing = rows.Single(r => r[3] == "Missing");
            Assert.Equal(new[] { "ErrorReference", "IdentifierNotFound", "IdentifierNotFound" }, new[] { missing[8], missing[13], missing[14] });
            Assert.Equal(new[] { "Hello", "Table", "Greeting", "FieldDeclarationReference", "Code" }, rows.Single(r => r[3] == "Code")[5..10]);
            // A field's row carries its data type (Code[20] for Code), and a record variable's row
            // carries "Record" and its table (Greetings).
            Assert.Equal(new[] { "Code[20]", "Record Greeting" }, new[] { rows.Single(r => r[3] == "Code")[11], rows.Single(r => r[3] == "Greetings")[11] });
            Assert.Equal(new[] { "Hello", "Codeunit", "Greeter", "ProcedureDeclarationReference", "Greet" }, rows.Single(r => r[2] == "Caller" && r[3] == "Greet")[5..10]);
            // A page's Rec is its source table's record; the type left of Mood::Happy is the enum.
            Assert.Equal(new[] { "Table", "Greeting", "ObjectReference" }, rows.Single(r => r[3] == "Rec")[6..9]);
            Assert.Equal(new[] { "Enum", "Mood", "ObjectReference" }, rows.Single(r => r[3] == "Mood")[6..9]);

            // --sorted writes the same rows in ordinal order; unresolved-names keeps only the name that does not resolve.
            string[] sorted = File.ReadAllLines(await ReportAsync(ReportKind.NameResolution, root, "sorted.csv", sorted: true));
            // The sorted file is read as lines, so the expected rows are rebuilt: every value goes
            // through SortedNameResolutionRow.escape, the values are joined with tabs, and the
            // rows are ordered by ordinal comparison. The header stays identical and first.
            Assert.Equal(string.Join('\t', lines[0]), sorted[0]);
            Assert.Equal(rows.Select(r => string.Join('\t', r.Select(SortedNameResolutionRow.escape))).Order(StringComparer.Ordinal), sorted.Skip(1));
            string[][] unresolved = ReadTsv(await ReportAsync(ReportKind.UnresolvedNames, root, "unresolved.csv"));
            // The unresolved-names report keeps the header plus exactly one row, field for field
            // the same as Missing's row in the full report.
            Assert.Equal(missing, Assert.Single(unresolved[1..]));

            // A report into a folder that does not exist ends in the command's error exit.
            Assert.Equal(-1, await RunAsync(ReportKind.NameResolution, root, Path.Combine(root, "no", "names.csv")));
        }
        finally
        {
            // The names and sorted files lie under root, so this also removes them.
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task UnresolvedNamesAreMissingMembersNotBuiltInsRelationsSystemNamesEnumFieldValuesOrDataTypes()
    {
        // Two apps in a .code-workspace: Hello (Write's, with the checks below) and Ext, which depends on it.
        string root = Write(), ws = Directory.CreateTempSubdirectory("report-ws-").FullName;
        // Adds to Hello the cases that must resolve, such as table relations with where filters, a
        // CalcFormula, built-in calls, enum and option values, a named return value, and Rec in a
        // TableNo codeunit. It also adds the misspellings that must not resolve: Nme, NoSuchProc,
        // Descriptin, NoSuchLocalProc, "No Such Codeunit", Clent and Hgh.
        File.WriteAllText(Path.Combine(root, "Checks.al"), """
            enum 50110 Stage { value(0; Open) { } }
            table 50111 Thing { fields { field(1; Code; Code[20]) { } field(2; Status; Enum Stage) { } field(3; Amount; Decimal) { } field(4; Grade; Option) { OptionMembers = Low,High; } } }
            table 50113 Plant
            {
                fields
                {
                    field(1; Code; Code[20]) { TableRelation = Thing.Code where(Amount = const(1), Status = const(Open)); }
                    field(2; Name; Text[50]) { }
                    field(3; Things; Integer) { FieldClass = FlowField; CalcFormula = count(Thing where(Status = field(Stage), Grade = const(High))); }
                    field(4; Stage; Enum Stage) { }
                }

                trigger OnInsert()
                begin
                    if IsNullGuid(SystemId) then
                        Stage := Enum::Stage.FromInteger(0);
                    Nme := '';
                end;
            }
            codeunit 50112 Checks
            {
                var
                    Thing: Record Thing;
                    Util: Codeunit Greeter;

                trigger OnRun()
                begin
                    Thing.SetRange(Status, Thing.Status::Open);
                    if Thing.FindFirst() then
                        Codeunit.Run(Codeunit::Greeter);
                    Message('Done');
                    Util.NoSuchProc();
                    Thing.Descriptin := 'y';
                    NoSuchLocalProc();
                    Codeunit.Run(Codeunit::"No Such Codeunit");
                end;

                procedure Totals() Result: Dictionary of [Code[20], Decimal]
                begin
                    Result.Add('A', 1);
                end;

                procedure ToJson() Json: JsonObject
                var
                    Body: Text;
                    Parts: List of [Text];
                    Info: ErrorInfo;
                begin
                    Json.Add('No', 1);
                    ToJson().WriteTo(Body);
                    Parts := Format(Body).Split(',');
                    Body := Body.Trim().ToUpper();
                    Info.ErrorType := ErrorType::Client;
                    Info.ErrorType := ErrorType::Clent;
                end;
            }
            codeunit 50114 "Thing Post"
            {
                TableNo = Thing;

                trigger OnRun()
                begin
                    Rec.TestField(Code);
                    if (Rec.Status = Rec.Status::Open) and (Rec.Grade in [Rec.Grade::High, Rec.Grade::Hgh]) then
                        Rec.Modify();
                end;
            }
            """);
        // Ext lives in its own temp folder, and the workspace file ties it to Hello's folder.
        Directory.CreateDirectory(Path.Combine(ws, "Ext"));
        // The dependency's id equals the id in Write's app.json. That lets Ext's objects see
        // Hello's Thing, Plant, Stage and Greeter.
        File.WriteAllText(Path.Combine(ws, "Ext", "app.json"), """
            { "id": "11111111-2222-3333-4444-666666666666", "name": "Ext", "publisher": "Me", "version": "1.0.0.0",
              "dependencies": [ { "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" } ] }
            """);
        // A part's page procedures and built-ins, page and report extensions, a report's data
        // items, and a test codeunit's event subscriber and system calls. Of all this, only Relaod
        // is meant to stay unresolved.
        File.WriteAllText(Path.Combine(ws, "Ext", "Ext.al"), """
            page 50200 "Thing Lines" { PageType = ListPart; SourceTable = Thing; layout { area(Content) { repeater(Lines) { field(Status; Rec.Status) { } } } } procedure Reload() begin end; }
            page 50201 "Plant Card"
            {
                SourceTable = Plant;
                layout { area(Content) { field(NameBox; Rec.Name) { } part(Lines; "Thing Lines") { SubPageLink = Status = field(Stage); } } }
                actions { area(Processing) { action(Things) { RunObject = page "Thing Lines"; RunPageLink = Status = field(Stage); } } }
                trigger OnAfterGetRecord() begin CurrPage.Lines.Page.Reload(); CurrPage.Lines.Page.Update(false); CurrPage.Lines.Page.Relaod(); end;
            }
            tableextension 50204 PlantExt extends Plant { trigger OnAfterInsert() begin Rec.Modify(false); xRec.Name := ''; end; }
            pageextension 50205 PlantCardExt extends "Plant Card"
            {
                layout { modify(NameBox) { trigger OnAfterValidate() begin Rec.Modify(); end; } }
                actions { modify(Things) { Visible = false; } }
            }
            report 50202 "Plant List"
            {
                dataset
                {
                    dataitem(PlantItem; Plant)
                    {
                        column(PlantName; Name) { }
                        dataitem(ThingItem; Thing) { DataItemLink = Status = field(Stage); }
                        trigger OnAfterGetRecord()
                        begin
                            if (Name = '') or (PlantItem.Stage = ThingItem.Status) then
                                CurrReport.Skip();
                        end;
                    }
                }
            }
            codeunit 50203 "Plant Tests"
            {
                Subtype = Test;

                [EventSubscriber(ObjectType::Table, Database::Plant, 'OnAfterInsertEvent', '', false, false)]
                local procedure OnPlantInserted(var Rec: Record Plant)
                var
                    Info: ModuleInfo;
                    Id: Integer;
                    InS: InStream;
                    FileName: Text;
                begin
                    NavApp.GetCurrentModuleInfo(Info);
                    Session.StartSession(Id, Codeunit::"Plant Tests");
                    TaskScheduler.CreateTask(Codeunit::"Plant Tests", 0, true);
                    Rec.ReadIsolation := IsolationLevel::ReadCommitted;
                    Rec.Name := Format(System.Today());
                    Register(this);
                    DownloadFromStream(InS, '', '', '', FileName);
                    UploadIntoStream('', InS);
                end;

                local procedure Register(Tests: Codeunit "Plant Tests")
                begin
                end;
            }
            """);
        // A value an enumextension adds, a query's fields, columns and filters, an xmlport table element, a report extension's add(X).
        File.WriteAllText(Path.Combine(ws, "Ext", "Forms.al"), """
            enumextension 50260 StageExt extends Stage { value(1; Closed) { } }
            query 50261 "Thing Totals" { elements { dataitem(ThingRow; Thing) { column(Status; Status) { } column(Total; Amount) { Method = Sum; } filter(CodeFilter; Code) { } } } }
            xmlport 50262 "Thing Export" { schema { textelement(Root) { tableelement(ThingRow; Thing) { fieldattribute(Code; ThingRow.Code) { } } } } }
            reportextension 50263 "Plant List Ext" extends "Plant List" { dataset { add(PlantItem) { column(PlantStage; Stage) { } } } }
            codeunit 50264 "Thing Forms"
            {
                procedure Sum(Thing: Record Thing): Decimal
                var
                    Totals: Query "Thing Totals";
                begin
                    if (Thing.Status = Thing.Status::Closed) or (Thing.Status = Stage::Closed) then
                        exit(0);
                    Totals.SetRange(CodeFilter, Thing.Code);
                    if Totals.Read() then
                        exit(Totals.Total + Totals.Totl);
                end;
            }
            """);
        // Issue 58: a line's SetRange in its header of a same-named field, filter(A | B) values, currXMLport.Skip(), a query's DataItemLink to an earlier data item;
        // issue 63: the line's CopyFilter of that field, Enum::Stage::Open.
        // Issue 68: a temporary line's SetRange(Status, Status) beside a local Status, its TestField("No.") in a codeunit.
        File.WriteAllText(Path.Combine(ws, "Ext", "Jobs.al"), """
            table 50270 "Job Header"
            {
                fields { field(1; "No."; Code[20]) { } field(2; Lines; Integer) { FieldClass = FlowField; CalcFormula = count("Job Line" where(Status = filter(Open | Closed))); } }
                procedure CountLines(): Integer
                var
                    Line: Record "Job Line";
                begin
                    Line.SetRange("No.", "No.");
                    Line.CopyFilter("No.", Rec."No.");
                    Line.Status := Enum::Stage::Open;
                    exit(Line.Count());
                end;
            }
            table 50271 "Job Line" { fields { field(1; "No."; Code[20]) { } field(2; Status; Enum Stage) { } } }
            xmlport 50272 "Job Export" { schema { textelement(Root) { tableelement(JobRow; "Job Header") { trigger OnAfterGetRecord() begin currXMLport.Skip(); end; } } } }
            query 50273 "Job Lines" { elements { dataitem(HeaderItem; "Job Header") { dataitem(LineItem; "Job Line") { DataItemLink = "No." = HeaderItem."No."; column(LineStatus; Status) { } } } } }
            codeunit 50274 "Job Buffer"
            {
                var
                    TempLine: Record "Job Line" temporary;

                procedure Fill()
                var
                    Status: Enum Stage;
                begin
                    TempLine.SetRange(Status, Status);
                    TempLine.TestField("No.");
                end;
            }
            """);
        // Issue 68: FieldClass::Normal and FieldType::Option; the fields a part's SubPageView and an action's RunPageView name (Tank is Brew's too) and their key.
        File.WriteAllText(Path.Combine(ws, "Ext", "Views.al"), """
            table 50280 Brew { fields { field(1; "No."; Code[20]) { } field(2; Tank; Code[10]) { } } }
            table 50281 "Brew Batch" { fields { field(1; "Brew No."; Code[20]) { } field(2; Tank; Code[10]) { } field(3; Done; Boolean) { } } keys { key(PK; "Brew No.", Tank) { } key(ByDone; "Brew No.", Done) { } } }
            page 50282 "Brew Batches" { PageType = ListPart; SourceTable = "Brew Batch"; }
            page 50283 "Brew Card"
            {
                SourceTable = Brew;
                layout { area(Content) { part(Batches; "Brew Batches") { SubPageView = sorting("Brew No.", Done) where(Tank = const('T1')); } } }
                actions { area(Processing) { action(OpenBatches) { RunObject = page "Brew Batches"; RunPageView = sorting("Brew No.", Done) where(Tank = const('T2')); } } }
            }
            codeunit 50284 "Field Check" { procedure IsNormalOption(Fld: FieldRef): Boolean begin exit((Fld.Class = FieldClass::Normal) and (Fld.Type = FieldType::Option)); end; }
            """);
        // Root is an absolute path, while Ext is given relative to the workspace file's folder.
        string workspace = Path.Combine(ws, "All.code-workspace"), output = Path.Combine(ws, "unresolved.csv");
        // With $$, single braces are literal JSON and only {{root}} is interpolated.
        File.WriteAllText(workspace, $$"""{ "folders": [ { "path": "{{root}}" }, { "path": "Ext" } ] }""");
        try
        {
            // The report is run on the .code-workspace file instead of a folder, so both apps load
            // as one workspace.
            Assert.Equal(0, await RunAsync(ReportKind.UnresolvedNames, workspace, output));
            // The first record is the header.
            string[][] rows = ReadTsv(output)[1..];
            // Only the mistakes: Greeter's Missing, Plant's (a table with a CalcFormula) Nme, the missing procedure, field, local call, object
            // ErrorType and option value, the query's Totl, the part's page's Relaod; not a named return value, a member of a call's result
            // (a built-in's on a value too), a procedure or built-in of a part's page, Rec in a TableNo codeunit, any name of Jobs.al.
            Assert.Equal(new[] { "Clent", "Descriptin", "Hgh", "Missing", "Nme", "No Such Codeunit", "NoSuchLocalProc", "NoSuchProc", "Relaod", "Totl" }, rows.Select(r => r[3]).Order(StringComparer.Ordinal));
            // NoSuchProc is called on Util, a Codeunit Greeter variable, which has no such
            // procedure. Its row is an ErrorReference with NotResolvableInObject.
            Assert.Equal(new[] { "ErrorReference", "NotResolvableInObject" }, new[] { rows.Single(r => r[3] == "NoSuchProc")[8], rows.Single(r => r[3] == "NoSuchProc")[13] });
            // NoSuchLocalProc is called with no receiver, so nothing in scope matches and the
            // error is IdentifierNotFound.
            Assert.Equal("IdentifierNotFound", rows.Single(r => r[3] == "NoSuchLocalProc")[13]);
            // Job Header's Line.SetRange("No.", "No.") and Line.CopyFilter("No.", Rec."No."): the field argument is Job Line's field, the other Job Header's own.
            Assert.Equal(0, await RunAsync(ReportKind.NameResolution, workspace, Path.Combine(ws, "names.csv")));
            // Column 7 is the target's object name, and the rows keep source order. Line.SetRange
            // gives Job Line's field first and Job Header's own second, and Line.CopyFilter gives
            // Job Line's field, then Rec's, which is Job Header's.
            Assert.Equal(new[] { "Job Line", "Job Header", "Job Line", "Job Header" }, ReadTsv(Path.Combine(ws, "names.csv"))[1..].Where(r => r[2] == "Job Header" && r[3] == "No.").Select(r => r[7]));
            // Job Buffer's TempLine.SetRange(Status, Status) and TempLine.TestField("No."): a temporary record's field argument is its table's field, the other the local.
            Assert.Equal(new[] { "Job Line", "Job Buffer", "Job Line" }, ReadTsv(Path.Combine(ws, "names.csv"))[1..].Where(r => r[2] == "Job Buffer" && r[3] is "Status" or "No.").Select(r => r[7]));
            // Issue 68: none of Views.al is unresolved; the view's fields are the part's and the run page's table's, the sorting their key.
            Assert.DoesNotContain(rows, r => r[2] is "Brew Card" or "Field Check");
            // Six rows: "Brew No.", Done and Tank, once each from the part's SubPageView and from
            // the action's RunPageView. All of them resolve to Brew Batch, even though the page's
            // own table Brew also has a Tank field.
            Assert.Equal(Enumerable.Repeat("Brew Batch", 6), ReadTsv(Path.Combine(ws, "names.csv"))[1..].Where(r => r[2] == "Brew Card" && r[3] is "Brew No." or "Done" or "Tank").Select(r => r[7]));
            // The index is loaded from Ext alone, since Views.al is there. The request id names
            // Brew Batch's ByDone key, with the space escaped as %20, and leaves every other
            // option null.
            var byDone = await new FindReferencesTool(await Vallavan.Tests.Semantics.FindUsagesTests.LoadAsync(Path.Combine(ws, "Ext")), Serilog.Core.Logger.None).FindReferencesAsync(
                new FindReferencesMcpData.Request("prism:table/Brew%20Batch/key/ByDone", null, null, null, null, null, null, null, null, null), default);
            // Both views sort by ("Brew No.", Done), which are ByDone's fields, so the part
            // Batches and the action OpenBatches are the declarations found. With exactMatch
            // false, IsType also accepts a type derived from Success.
            Assert.Equal(["Batches", "OpenBatches"], Assert.IsType<McpData.Result<FindReferencesMcpData.FindReferencesResult>.Success>(byDone, exactMatch: false)
                .data.Modules.Value.SelectMany(m => m.Objects).SelectMany(o => o.Declarations).Select(d => d.Name).Order());
        }
        finally
        {
            // Both temp folders are removed, the Hello app's and the workspace's.
            Directory.Delete(root, true);
            Directory.Delete(ws, true);
        }
    }

    [Fact]
    public async Task OnPremUsagesNameTheCallOfAnOnPremScopedProcedure()
    {
        // The report's code graph is served by the graph-server stand-in, put where the program
        // looks for the Java runtime it ships with.
        string java = PrismEnv.JavaExe;
        // The on-prem report needs the Java executable at PrismEnv.JavaExe to start its graph
        // server.
        if (!File.Exists(java))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(java)!);
            // When the executable is absent, a symbolic link to TurtleSparqlTests.StandIn is
            // created there. The link is left in place, so later runs find it, and the next test
            // moves it aside and back.
            File.CreateSymbolicLink(java, Vallavan.Tests.Graph.TurtleSparqlTests.StandIn);
        }
        string root = Write();
        try
        {
            // One row per call of a procedure scoped OnPrem, tab-separated with quoting, hence
            // ReadTsv.
            string[][] lines = ReadTsv(await ReportAsync(ReportKind.OnPremUsages, root, "onprem.csv"));
            Assert.Equal(new[] { "UsageModulePublisher", "UsageModuleName" }, lines[0][0..2]);
            // Caller's OnRun calls Legacy's [Scope('OnPrem')] Old; its call of Greeter's Greet is not on-prem.
            string[] row = Assert.Single(lines[1..]);
            // The columns are the caller's publisher, app, version, object type, object name,
            // member kind and member name, then the usage kind and called name at 8 and 9. Columns
            // 14 to 17 hold the callee, and column 22 is a flag that reads "false" here.
            Assert.Equal(new[] { "Me", "Hello", "1.0.0.0", "Codeunit", "Caller", "Trigger", "OnRun" }, row[0..7]);
            Assert.Equal(new[] { "Call", "Old" }, row[8..10]);
            Assert.Equal(new[] { "Codeunit", "Legacy", "Procedure", "Old" }, row[14..18]);
            Assert.Equal("false", row[22]);
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task WithoutItsJavaRuntimeOnPremUsagesEndsInTheErrorExit()
    {
        // The graph server cannot start: the error is printed and the command's error exit returned.
        string java = PrismEnv.JavaExe, aside = java + ".aside";
        // Moving the executable aside, instead of deleting it, lets the finally block put it back.
        // If it was already missing, nothing moves and the server still cannot start.
        if (File.Exists(java))
            File.Move(java, aside);
        string root = Write();
        try
        {
            // The failure to start the graph server is printed, and the command returns its
            // general error exit, -1.
            Assert.Equal(-1, await RunAsync(ReportKind.OnPremUsages, root, Path.Combine(root, "onprem.csv")));
        }
        finally
        {
            // The restore happens even when the assertion fails, so later tests and runs still
            // find the executable.
            if (File.Exists(aside))
                File.Move(aside, java);
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task DeclarationUsagesCsvListsEachDeclarationsUsageSites()
    {
        // Not a subcommand of `report` (Report.isImplemented leaves it out): its save function is called.
        string root = Write();
        try
        {
            // The symbol index is built from the root folder with FindUsagesTests.LoadAsync, the
            // same loading that FindReferencesTool uses above.
            WorkspaceSymbolIndex index = await Vallavan.Tests.Semantics.FindUsagesTests.LoadAsync(root);
            string report = Path.Combine(root, "usages.csv");
            // saveCsvFileAsync returns an F# async, which StartAsTask runs as a Task. The two
            // nulls take the default task options and cancellation token. Return<Unit>(null) is an
            // already finished async of F# unit, whose value is null in C#, and the Progress
            // reports go nowhere.
            await FSharpAsync.StartAsTask(DeclarationUsagesReport.saveCsvFileAsync(new DeclarationUsagesReport.CsvOptions(
                report, "test", WorkspaceSourceRef.NewDirectory(FilePath.Of(root)), index,
                ExtraTopLevelOperators.DefaultAsyncBuilder.Return<Unit>(null), new Progress<ProgressInfo>())), null, null);

            // This file is split on tabs directly, since none of its values here need quoting.
            string[] lines = File.ReadAllLines(report);
            Assert.StartsWith("TargetObjectType\tTargetObjectId\tTargetObjectName\tTargetDeclRefType", lines[0]);
            // Each declaration's uses inside its own object: Greeter's OnRun calls Greet.
            string[] row = lines.Skip(1).Select(l => l.Split('\t')).Single(r => r[7] == "Greet");
            Assert.Equal(new[] { "Codeunit", "", "Greeter", "ProcedureDeclarationReference" }, row[0..4]);
            // Greeter's OnRun calls Greet, so both the target and the using site are in Greeter.
            Assert.Equal(new[] { "Greet", "Codeunit", "Greeter", "Trigger", "OnRun" }, new[] { row[7], row[9], row[10], row[11], row[12] });
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    /// <summary>
    /// A workspace in a new temp folder: a table and an extension of it, a codeunit using the table
    /// (and a name that does not resolve), a second one calling the first and an on-prem-scoped
    /// procedure, and a file that does not parse.
    /// </summary>
    private static string Write()
    {
        // CreateTempSubdirectory gives every call a new, uniquely named folder. Tests therefore
        // never share a workspace and may freely add files to theirs.
        string root = Directory.CreateTempSubdirectory("report-").FullName;
        File.WriteAllText(Path.Combine(root, "app.json"),
            """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
        // Greet assigns to Missing, which is declared nowhere, so it is the one unresolved name in
        // this base workspace. Caller references both Greeter and Legacy, and Greeting Ext extends
        // Greeting.
        File.WriteAllText(Path.Combine(root, "Hello.al"), """
            table 50100 Greeting
            {
                fields
                {
                    field(1; Code; Code[20]) { }
                }
            }

            tableextension 50101 "Greeting Ext" extends Greeting
            {
                fields
                {
                    field(50100; Note; Text[50]) { }
                }
            }

            codeunit 50102 Greeter
            {
                var
                    Greetings: Record Greeting;

                trigger OnRun()
                begin
                    Greet();
                end;

                procedure Greet()
                begin
                    Greetings.Code := 'HI';
                    Missing := 1;
                end;
            }

            codeunit 50103 Caller
            {
                var
                    G: Codeunit Greeter;
                    L: Codeunit Legacy;

                trigger OnRun()
                begin
                    G.Greet();
                    L.Old();
                end;
            }

            codeunit 50105 Legacy
            {
                [Scope('OnPrem')]
                procedure Old()
                begin
                end;
            }
            """);
        // The parameter list of X is never closed, so this is the only compilation unit that fails
        // to parse. It gives the parse-error count of 1 and is left out of the object counts.
        File.WriteAllText(Path.Combine(root, "Broken.al"), "codeunit 50104 Broken\n{\n    procedure X(\n}\n");
        return root;
    }
}
