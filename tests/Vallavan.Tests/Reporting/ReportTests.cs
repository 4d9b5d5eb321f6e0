using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Index.Symbol;
using Vallavan.Prism.Reporting;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Tests.Reporting;

public class ReportTests
{
    [Fact]
    public async Task ATableExtensionIsWrittenAsAnExtendsUsageOfItsTable()
    {
        string root = Directory.CreateTempSubdirectory("report-").FullName;
        try
        {
            WorkspaceSymbolIndex index = await LoadAsync(root);

            string report = Path.Combine(root, "usages.csv");
            await FSharpAsync.StartAsTask(CategorizedObjectUsagesReport.saveCsvFileAsync(
                new CategorizedObjectUsagesReport.Options(report, index, new Progress<ProgressInfo>())), null, null);

            string[] lines = File.ReadAllLines(report);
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
        string root = Directory.CreateTempSubdirectory("report-").FullName;
        try
        {
            WorkspaceSymbolIndex index = await LoadAsync(root);
            string report = Path.Combine(root, "dependencies.csv");
            await FSharpAsync.StartAsTask(ObjectDependenciesReport.saveCsvFileAsync(
                new ObjectDependenciesReport.CsvOptions(report, "test", WorkspaceSourceRef.NewDirectory(FilePath.Of(root)), index)), null, null);

            string[] lines = File.ReadAllLines(report);
            Assert.Equal("SourceObjectType,SourceNamespace,SourceObjectName,DependencyKind,TargetObjectType,TargetNamespace,TargetObjectName", lines[0]);
            Assert.Equal("TableExtension,,Greeting Ext,Extension,Table,,Greeting", Assert.Single(lines.Skip(1)));
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task SolutionMetricsCountEachAppsObjectsByType()
    {
        string root = Directory.CreateTempSubdirectory("report-").FullName;
        try
        {
            WorkspaceSymbolIndex index = await LoadAsync(root, Callers);
            string report = Path.Combine(root, "metrics.xlsx");
            SolutionMetricsReport.saveExcelFile(new SolutionMetricsReport.Options(report, index, new Progress<ProgressInfo>()));

            using var workbook = new ClosedXML.Excel.XLWorkbook(report);
            var metrics = workbook.Worksheet("Metrics");
            string[] header = metrics.Row(1).CellsUsed().Select(c => c.GetString()).ToArray();
            Assert.Equal(new[] { "App", "Codeunit", "Table", "TableExtension", "Total" }, header);
            Assert.Equal(new[] { "Hello", "2", "1", "1", "4" }, metrics.Row(2).CellsUsed().Select(c => c.GetString()).ToArray());
            Assert.Equal(5, workbook.Worksheet("Objects").LastRowUsed().RowNumber());
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task UnreferencedObjectsAreThoseNoOtherObjectPointsAt()
    {
        string root = Directory.CreateTempSubdirectory("report-").FullName;
        try
        {
            WorkspaceSymbolIndex index = await LoadAsync(root, Callers);
            string report = Path.Combine(root, "unreferenced.csv");
            await FSharpAsync.StartAsTask(UnreferencedObjectsReport.saveCsvFileAsync(
                new UnreferencedObjectsReport.Options(report, index, new Progress<ProgressInfo>())), null, null);

            string[] lines = File.ReadAllLines(report);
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
        string root = Directory.CreateTempSubdirectory("report-").FullName;
        try
        {
            File.WriteAllText(Path.Combine(root, "Broken.al"), "codeunit 50104 Broken\n{\n    procedure X(\n}\n");
            WorkspaceSymbolIndex index = await LoadAsync(root);
            string report = Path.Combine(root, "parse-errors.txt");
            await FSharpAsync.StartAsTask(ParseErrorsReport.saveTextFileAsync(
                new ParseErrorsReport.Options(report, index, new Progress<ProgressInfo>())), null, null);

            string[] lines = File.ReadAllLines(report);
            Assert.Equal("Total error count: 1", lines[0]);
            Assert.Contains("Module: Hello", lines);
            Assert.Single(lines, l => l.StartsWith("FilePath: ") && l.Contains("Broken.al"));
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task NameResolutionCsvNamesWhatEachNameResolvesTo()
    {
        string root = Directory.CreateTempSubdirectory("report-").FullName;
        try
        {
            WorkspaceSymbolIndex index = await LoadAsync(root, Callers);
            string report = Path.Combine(root, "names.csv");
            await FSharpAsync.StartAsTask(NameResolutionReport.saveSortedCsvFileAsync(new NameResolutionReport.CsvFileOptions(
                report, "test", WorkspaceSourceRef.NewDirectory(FilePath.Of(root)), index, FuncConvert.FromFunc<DeclarationReference, bool>(_ => true),
                ExtraTopLevelOperators.DefaultAsyncBuilder.Return<Unit>(null), new Progress<ProgressInfo>())), null, null);

            string[] lines = File.ReadAllLines(report);
            Assert.StartsWith("SourceModule\tSourceObjectType\tSourceObjectName\tSourceId", lines[0]);
            string[][] rows = lines.Skip(1).Select(l => l.Split('\t')).ToArray();
            string[] missing = rows.Single(r => r[3] == "Missing");
            Assert.Equal(new[] { "ErrorReference", "IdentifierNotFound", "IdentifierNotFound" }, new[] { missing[8], missing[13], missing[14] });
            Assert.Equal(new[] { "Hello", "Table", "Greeting", "FieldDeclarationReference", "Code" }, rows.Single(r => r[3] == "Code")[5..10]);

            // A report into a folder that does not exist fails with the file system's error.
            var inMissingFolder = new NameResolutionReport.CsvFileOptions(Path.Combine(root, "no", "names.csv"), "test",
                WorkspaceSourceRef.NewDirectory(FilePath.Of(root)), index, FuncConvert.FromFunc<DeclarationReference, bool>(_ => true),
                ExtraTopLevelOperators.DefaultAsyncBuilder.Return<Unit>(null), new Progress<ProgressInfo>());
            await Assert.ThrowsAsync<DirectoryNotFoundException>(() => FSharpAsync.StartAsTask(NameResolutionReport.saveCsvFileAsync(inMissingFolder), null, null));
            Assert.Equal(new[] { "Hello", "Codeunit", "Greeter", "ProcedureDeclarationReference", "Greet" }, rows.Single(r => r[2] == "Caller" && r[3] == "Greet")[5..10]);
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task DeclarationUsagesCsvListsEachDeclarationsUsageSites()
    {
        string root = Directory.CreateTempSubdirectory("report-").FullName;
        try
        {
            WorkspaceSymbolIndex index = await LoadAsync(root, Callers);
            string report = Path.Combine(root, "usages.csv");
            await FSharpAsync.StartAsTask(DeclarationUsagesReport.saveCsvFileAsync(new DeclarationUsagesReport.CsvOptions(
                report, "test", WorkspaceSourceRef.NewDirectory(FilePath.Of(root)), index,
                ExtraTopLevelOperators.DefaultAsyncBuilder.Return<Unit>(null), new Progress<ProgressInfo>())), null, null);

            string[] lines = File.ReadAllLines(report);
            Assert.StartsWith("TargetObjectType\tTargetObjectId\tTargetObjectName\tTargetDeclRefType", lines[0]);
            // Each declaration's uses inside its own object: Greeter's OnRun calls Greet.
            string[] row = lines.Skip(1).Select(l => l.Split('\t')).Single(r => r[7] == "Greet");
            Assert.Equal(new[] { "Codeunit", "", "Greeter", "ProcedureDeclarationReference" }, row[0..4]);
            Assert.Equal(new[] { "Greet", "Codeunit", "Greeter", "Trigger", "OnRun" }, new[] { row[7], row[9], row[10], row[11], row[12] });
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    /// <summary>A codeunit using the table, and a second one using the first.</summary>
    private const string Callers = """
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

            trigger OnRun()
            begin
                G.Greet();
            end;
        }
        """;

    /// <summary>A table and an extension of it (and more objects), loaded from the folder into the index.</summary>
    private static async Task<WorkspaceSymbolIndex> LoadAsync(string root, string more = "")
    {
        File.WriteAllText(Path.Combine(root, "app.json"),
            """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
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
            """ + "\n" + more);
        var source = WorkspaceSourceRef.FromFilePath(root).ResultValue;
        IFileProvider provider = await FSharpAsync.StartAsTask(source.CreateFileProviderAsync(Serilog.Core.Logger.None, null, null, null), null, null);
        var discoveryOptions = new WorkspaceDiscoveryOptions(
            FSharpOption<WorkspaceSourceRef>.Some(source), provider, null, PackageResolutionDepth.WorkspaceOnly, false,
            FuncConvert.FromFunc<FilePath, FSharpList<PackageCachePathResolution>>(_ => FSharpList<PackageCachePathResolution>.Empty),
            Serilog.Core.Logger.None, null, ModuleFormats.All);
        var parser = FuncConvert.FromFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile>(
            input => CompilationUnitParsers.defaultParser(Serilog.Core.Logger.None, input.Item1, input.Item2, input.Item3));
        var options = new WorkspaceLoadOptions(discoveryOptions, null, parser, null, null, null, null, Serilog.Core.Logger.None, null, null);
        return (await FSharpAsync.StartAsTask(WorkspaceLoader.loadAsync(options, new Progress<LoadProgress>(), default), null, null)).Index;
    }
}
